/*
 * Declares user32 entry points and constants for P/Invoke: reading and setting menu info, showing
 * and closing popup menus, synthesising keyboard and mouse input, sending or posting window
 * messages, and querying windows. Most signatures pass handles as int, while the menu-info pair
 * uses IntPtr. The structs mirror native layouts, so field order and size matter when they are
 * marshalled.
 */
using System;
using System.Runtime.InteropServices;

namespace MivaLor
{
    public class AsWin32Api
    {
        /// <summary>
        /// The MOUSEEVENTF values are bit flags and are combined with | in a mouse input's dwFlags,
        /// for example MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE.
        /// </summary>
        public const int MOUSEEVENTF_RIGHTDOWN = 0x08;   //  right button down 
        public const int MOUSEEVENTF_RIGHTUP = 0x10;   //  right button up 
        public const int MOUSEEVENTF_LEFTDOWN = 0x02;   //  left button down 
        public const int MOUSEEVENTF_LEFTUP = 0x04;   //  left button up 
        public const int MOUSEEVENTF_MIDDLEDOWN = 0x20;   //  middle button down 
        public const int MOUSEEVENTF_MIDDLEUP = 0x40;   //  middle button up 
        public const int MOUSEEVENTF_MOVE = 0x0001;     //  mouse move 
        public const int MOUSEEVENTF_ABSOLUTE = 0x8000;   //  absolute move 

        /// <summary>
        /// Key down is the absence of the key-up bit, so this value adds nothing when or-ed in.
        /// </summary>
        public const int KEYEVENTF_KEYDOWN = 0x0000;     //  key down 
        public const int KEYEVENTF_KEYUP = 0x0002;   //  key up 

        /// <summary>
        /// Sending WM_SYSCOMMAND with SC_CLOSE as wParam asks a window to close, as if Close had
        /// been chosen from its system menu.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_CLOSE = 0xF060;

        /// <summary>
        /// SetLastError lets the error from a failed call be read afterwards through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("User32", SetLastError = true)]
        public static extern bool GetMenuInfo(IntPtr hmenu, ref MENUINFO lpcmi);
        [DllImport("User32", SetLastError = true)]
        public static extern bool SetMenuInfo(IntPtr hmenu, [In] ref MENUINFO lpcmi);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack=4)]
        public struct MENUINFO
        {
            /// <summary>
            /// cbSize must hold the struct's marshalled size, and fMask selects which fields are
            /// read or written.
            /// </summary>
            public int cbSize;
            public int fMask;
            public int dwStyle;
            public int cyMax;
            public int hbrBack;
            public int dwContextHelpID;
            public int dwMenuData;
        }

        [DllImport("user32")]
        public static extern int TrackPopupMenu(int hMenu, int wFlags, int x, int y, int nReserved, int hwnd, ref RECT lprc);
        [DllImport("user32")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// cbSize is the size of one array element; the two overloads differ only in the element
        /// type.
        /// </summary>
        [DllImport("User32.DLL")]
        public static extern uint SendInput(uint nInputs, Input[] inputs, int cbSize);

        [DllImport("User32.DLL")]
        public static extern uint SendInput(uint nInputs, Keybdinput[] inputs, int cbSize);

        [DllImport("User32.DLL")]
        public static extern uint EndMenu();

        /// <summary>
        /// The marshalled layout follows this field order, so do not reorder fields. Like Input, it
        /// starts with the input type and has the size of the native INPUT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 28)]
        public struct Keybdinput
        {
            public uint type;
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public uint dwExtraInfo;
        }

        /// <summary>
        /// With no StructLayout attribute, a C# struct is laid out sequentially, so this field
        /// order after type is the order the native side reads.
        /// </summary>
        public struct Input
        {
            public uint type;
            public int dx;
            public int dy;
            public uint mouseData;
            public uint dwFlags;
            public uint time;
            public uint dwExtra;
        }

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd,uint Msg,int wParam, int lParam);

        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        #region FUNZIONI XP E SUCCESSIVE

        [DllImport("user32")]
        public static extern int GetLastActivePopup(int hwndOwner);

        [DllImport("user32")]
        public static extern int ShowOwnedPopups(int hwnd, int fShow);

        /// <summary>
        /// It queues the message and returns without waiting.
        /// </summary>
        [DllImport("user32")]
        public static extern int PostMessage(int hwnd, int wMsg, int wParam, int lParam);
	
        [DllImport("user32")]
        public static extern int GetTopWindow(int hwnd);

        [DllImport("user32")]
        public static extern int GetActiveWindow();

		#endregion
	}
}
