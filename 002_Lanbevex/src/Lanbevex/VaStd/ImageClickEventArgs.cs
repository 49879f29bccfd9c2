/*
 * Carries one read-only string to ImageClick handlers: the full path of the picked image, or empty
 * when nothing is selected.
 */
using System;

namespace Lanbevex.VaStd
{
    public class ImageClickEventArgs : EventArgs
    {
        private string filePathName = "";

        public ImageClickEventArgs(string SelectedFilePathName)
        {
            filePathName = SelectedFilePathName;
        }

        public string SelectedFilePathName
        {
            get
            {
                return filePathName;
            }
        }
    }
}
