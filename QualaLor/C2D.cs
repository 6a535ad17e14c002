namespace QualaLor
{
    /// <summary>
    /// Column of each coordinate in a data row whose column 0 holds the description, as in the
    /// Planilha rows read with ToPoint3D(1, 2, 3).
    /// </summary>
    public enum C2D
    {
        X = 1,
        Y = 2,
        Z = 3
    }
}
