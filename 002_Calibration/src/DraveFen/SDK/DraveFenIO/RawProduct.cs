using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>A logger's raw memory image and register bytes, as written back to a device.</summary>
    [Serializable]
    [ComVisible(true)]
    public class RawProduct
    {
        public RawItem Memory = new RawItem();
        public RawItem Registers = new RawItem();
    }
}
