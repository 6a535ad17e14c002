namespace QualaLor
{
    public class DataSeriesUserControlXuGrafico2D
    {
    }
}
