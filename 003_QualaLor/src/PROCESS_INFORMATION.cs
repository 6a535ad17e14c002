namespace QualaLor
{
    public struct PROCESS_INFORMATION
    {
    }
}
