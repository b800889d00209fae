using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// This structure holds a block of memory data.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class SDKMemory
    {
        /// <param name="memoryallocated">
        /// Specifies if this SDKMemory has backing memory allocated for it.
        /// </param>
        private bool memoryallocated;

        /// <param name="blockcount">
        /// Specifies the number of blocks that this SDKMemory contains
        /// </param>
        private UInt32 blockcount;

        /// <param name="ByteData">
        /// Specifies a list of bytes
        /// </param>
        public List<byte> ByteData;

        /// <summary>
        /// A nonzero allocated default means true; zero or a negative value means false.
        /// </summary>
        public SDKMemory()
        {
            memoryallocated = PRODUCT_DETAILS.SDK_MEMORY_ALLOCATED_DEFAULT > 0;
            blockcount = PRODUCT_DETAILS.SDK_MEMORY_BLOCKCOUNT_DEFAULT;
            // ByteData starts empty whatever BlockCount says, and nothing here keeps the two in
            // step.
            ByteData = new List<byte>();
        }

        /// <summary>
        /// Specifies if this SDKMemory has backing memory allocated for it.
        /// </summary>
        public bool MemoryAllocated { get { return memoryallocated; } set { memoryallocated = value; } }
        /// <summary>
        /// Specifies the number of blocks that this SDKMemory contains
        /// </summary>
        public uint BlockCount { get { return blockcount; } set { blockcount = value; } }
    }
}
