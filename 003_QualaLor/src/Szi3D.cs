namespace QualaLor
{
    public struct Szi3D
    {
    }
}
