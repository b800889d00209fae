/*
 * Each export format has its own bit, so formats can be ORed together; NONE is zero.
 */
namespace DraveFen.SDK.ImportExport
{
    public enum EXPORTTYPE
    {
        NONE = 0,
        CSV = 0x1,
        TAB = 0x2,
        MAC = 0x4,
        HTML = 0x8,
        PDF = 0x10,
        EXCEL = 0x20,
        XML = 0x40,
        EXCEL_XML = 0x80,
        EXCEL2007 = 0x100
    }
}
