namespace QualaLor
{
    public static class ColorCalculator
    {
        /// <summary>
        /// Operações canal a canal entre duas imagens (ExtBitmap_ImageArithmetic.ArithmeticBlend).
        /// Subtração_1_2 é a imagem 1 menos a imagem 2; Subtração_2_1, a imagem 2 menos a 1.
        /// </summary>
        public enum ColorCalculationType
        {
            Subtração_1_2,
            Subtração_2_1,
            Adição,
            Média,
            Diferença,
            Multiplicação,
            Mínimo,
            Máximo
        }
    }
}
