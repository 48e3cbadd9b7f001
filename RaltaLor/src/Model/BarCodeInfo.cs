/*
 * A Name and Item string pair that can be copied. Both Clone methods return a new instance
 * carrying the same two values.
 */
using System;

namespace RaltaLor.Model
{
    public class BarCodeInfo : ICloneable
    {
        public BarCodeInfo(string name, string item)
        {
            Name = name;
            Item = item;
        }

        public string Name { get; set; }
        
      
        public string Item { get; set; }

        public BarCodeInfo Clone()
        {
            return new BarCodeInfo(Name, Item);
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
