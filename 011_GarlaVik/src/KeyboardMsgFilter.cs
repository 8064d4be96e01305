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

                // Two lParam values map to key names. Any other value is reported as its decimal
                // number, so subscribers see every keydown.
                switch (lp)
                {
                    case (int)1572865:
                        keyValue = ((Keys)(Keys.O)).ToString();
                        break;

                    case (int)1900545:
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
