/*
 * Carries one read-only string to PathChanged handlers: the folder path that was just loaded into
 * the thumbnail list.
 */
using System;

namespace Lanbevex.VaStd
{
    public class PathChangedEventArgs : EventArgs
    {
        private string pathName = "";

        public PathChangedEventArgs(string PathName)
        {
            pathName = PathName;
        }

        public string PathName
        {
            get
            {
                return pathName;
            }
        }
    }
}
