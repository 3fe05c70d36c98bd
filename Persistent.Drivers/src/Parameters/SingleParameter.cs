namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Paramètre "simple" c'est à dire non conteneur et directement accessible.
    /// </summary>
    public abstract class SingleParameter : BaseParameter
    {
        /// <summary>
        /// Conversion de la valeur en chaîne.
        /// </summary>
        /// <returns>La chaîne la valeur de ce paramètre.</returns>
        public abstract string ValueToString();

        /// <summary>
        /// Constructeur (paramètre partagé non partagé).
        /// </summary>
        /// <param name="identifier">L'identifiant du paramètre dans son conteneur voire une référence générique sur un paramètre.</param>
        /// <param name="name">Le nom du paramètre / un nom d'affichage.</param>
        protected SingleParameter(string identifier, string name) : base(identifier, name)
        {
        }
    }
}
