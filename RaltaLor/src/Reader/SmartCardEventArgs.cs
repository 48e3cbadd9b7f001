/*
 * Event data carrying a card type and an ATR string, both fixed at construction. The shorter
 * constructors chain down, defaulting to DeviceCardType.NONE and an empty ATR.
 */
using System;
using RaltaLor.Model;
using NLog;

namespace RaltaLor.Reader
{
    public class SmartCardEventArgs : EventArgs
    {
        public SmartCardEventArgs()
            : this(String.Empty)
        {   
        }
        public SmartCardEventArgs(string atr)
            : this(DeviceCardType.NONE, atr)
        {
        }

        public SmartCardEventArgs(DeviceCardType type, string atr)
        {
            CardType = type;
            ATR = atr;
        }

        

        public DeviceCardType CardType { get; private set; }        
        public string ATR { get; private set; }
       
    }
}
