namespace QualaLor
{
    /// <summary>
    /// Algoritmos de detecção de fronteiras em imagens coloridas. DIP obtém o valor pela Tag do
    /// item de menu menos 220 (Tags 220 a 223), então os números abaixo devem ser mantidos.
    /// </summary>
    public enum EnumDeteccaoFronteirasImagensColoridas
    {
        Sobel2DVetorialGonzalez = 0,
        Sobel2DVetorialSoftwareByDefault = 1,
        Sobel2DVetorialAforgeNET = 2,
        SobelComponentesRGBGonzalez = 3
    }
}
