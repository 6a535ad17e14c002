namespace QualaLor
{
    public static class ConstantesRENVOTRA
    {
    }
}
