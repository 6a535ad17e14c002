namespace QualaLor
{
    /// <summary>
    /// Dimensões comuns das cenas 3D das janelas de blindagem: o piso mede sceneSize por sceneSize
    /// e as demais peças (paredes, fonte, equipamento) são frações dele.
    /// </summary>
    public static class WpfScene
    {
        /// <summary>
        /// [m] Lado do piso da cena (sala de 10 m por 10 m).
        /// </summary>
        public const double sceneSize = 10.0;
    }
}
