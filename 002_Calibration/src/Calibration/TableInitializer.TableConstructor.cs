/*
 * Part of TableInitializer: the constructor keeps the given uint table, and two byte properties
 * read and write the firmwareVersion and countByte fields directly.
 */
namespace Calibration {
    internal sealed partial class TableInitializer {
        public TableInitializer(uint[] table) {
            // Stores the caller's array reference without copying, so changes made through either
            // reference are seen by both.
            this.Table = table;
        }

        internal byte Firmware {
            get {
                return this.firmwareVersion;
            }
            set {
                this.firmwareVersion = value;
            }
        }

        /// <summary>
        /// Revision reads and writes countByte with no checks, so any byte value from 0 to 255 is
        /// accepted.
        /// </summary>
        internal byte Revision {
            get {
                return this.countByte;
            }
            set {
                this.countByte = value;
            }
        }
    }
}
