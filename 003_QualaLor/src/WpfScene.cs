namespace QualaLor
{
    public static class WpfScene
    {
    }
}
