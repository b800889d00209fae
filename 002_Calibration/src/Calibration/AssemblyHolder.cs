/*
 * Keeps one static Assembly reference, shared across the process and null until assigned.
 */
using System.Reflection;

namespace Calibration
{
    internal sealed class AssemblyHolder
    {
        internal static Assembly Instance;
    }
}
