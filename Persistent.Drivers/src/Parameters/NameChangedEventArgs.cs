using System;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du nom.
    /// </summary>
    public class NameChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="name">Nom du paramètre.</param>
        public NameChangedEventArgs(string name)
        {
            // The name stored is the value just assigned, which may be null.
            Name = name;
        }

        /// <summary>
        /// Nom du paramètre associé à l'évènement.
        /// </summary>
        public string Name { get; private set; }
    }
}
