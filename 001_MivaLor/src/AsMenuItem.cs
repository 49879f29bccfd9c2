using System.Windows.Forms;

namespace MivaLor
{
	/// <summary>
	/// Voce di menu della libreria; AsMenuBar la riconosce tra le voci del menu principale.
	/// </summary>
	public class AsMenuItem : MenuItem
	{
	}
}
