namespace DraveFen.DorveLia
{
    public partial class MultiDoc : DocumentBase
    {
    }
}
