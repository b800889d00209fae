/*
 * Clears the handle's error details, reloads its error code and initialized flag from
 * ConstantTable, and returns that error code.
 */
using System;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Gets the error code.
        /// </summary>
        private ERROR_CODES RefreshErrorState()
        {
            ErrorDetails = string.Empty;
            ErrorCode = (ERROR_CODES)ConstantTable.GetValue(41188);
            // Any nonzero value marks the handle as initialized.
            isInitialized = ConstantTable.GetValue(41192) != 0;

            return ErrorCode;
        }
    }
}
