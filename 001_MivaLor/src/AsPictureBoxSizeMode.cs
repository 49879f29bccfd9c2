/*
 * Lists four named picture sizing modes as a plain enum.
 */
namespace MivaLor
{
    public enum AsPictureBoxSizeMode { Normale, Centra, Adatta, Strech };
}
