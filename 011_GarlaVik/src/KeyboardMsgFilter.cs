using System;
using System.Windows.Forms;

namespace GarlaVik
{
    public class KeyboardMsgFilter : IMessageFilter
    {
        public delegate void KeyboardEvent(object source, string keyVal);

        private KeyboardEvent keyPressedHandler;
        public event KeyboardEvent KeyPressed
        {
            add
            {
                keyPressedHandler += value;
            }
            remove
            {
                keyPressedHandler -= value;
            }
        }

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            string keyValue = "";
            // 0x100 is WM_KEYDOWN. All other messages pass through untouched.
            if (m.Msg == 0x100)
            {
                IntPtr p = m.LParam;
                int lp = Convert.ToInt32(p.ToString());

                // Two keys, told by their virtual-key code (wParam; lParam's scan code and flags
                // differ between keyboards and systems), map to key names. Any other key is
                // reported as the decimal number of its lParam, so subscribers see every keydown.
                switch ((int)m.WParam)
                {
                    case (int)Keys.O:
                        keyValue = ((Keys)(Keys.O)).ToString();
                        break;

                    case (int)Keys.ControlKey:
                        keyValue = ((Keys)(Keys.ControlKey)).ToString();
                        break;

                    default:
                        keyValue = "" + lp;
                        break;
                }
                if (!keyValue.Equals("")) keyPressedHandler(null, keyValue);
            }
            // Returning false lets every message continue on to its control.
            return false;
        }
        #endregion
    }
}
