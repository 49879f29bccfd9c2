namespace Lanbevex.VaStd
{
    /// <summary>
    /// Barra di debug legata all'irdImageBox; la finestra principale la crea senza mostrarla.
    /// </summary>
    public class irdImageToolStripDebug : irdImageToolStripStd
    {
    }
}
