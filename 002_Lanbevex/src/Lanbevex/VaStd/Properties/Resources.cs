/*
 * Reads the logo bitmap by name from the assembly's embedded resources, through one
 * ResourceManager shared by the class and created when the class is first used.
 */
using System.Drawing;
using System.Resources;

namespace Lanbevex.VaStd.Properties
{
    /// <summary>
    /// Le risorse del programma, da Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan = new ResourceManager("Lanbevex.VaStd.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Logo_Lanbevex_Guardare_oltre
        {
            get { return (Bitmap)resourceMan.GetObject("Logo_Lanbevex_Guardare_oltre"); }
        }
    }
}
