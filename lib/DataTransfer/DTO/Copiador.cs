namespace DataTransfer.DTO
{
    /// <summary>
    /// The copy shared by the DTOs' Copia methods: every writable property of the origin is set on
    /// the destination, which keeps its identity.
    /// </summary>
    internal static class Copiador
    {
        public static void CopiaPropriedades<T>(T origem, T destino)
        {
            foreach (var propriedade in typeof(T).GetProperties())
                if (propriedade.CanWrite)
                    propriedade.SetValue(destino, propriedade.GetValue(origem));
        }
    }
}
