namespace QualaLor
{
    public class VisualizarDICOM
    {
    }
}
