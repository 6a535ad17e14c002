namespace QualaLor
{
    public class EstudosCamadaVoxels
    {
    }
}
