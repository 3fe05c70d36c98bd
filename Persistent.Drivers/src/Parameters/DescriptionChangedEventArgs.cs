using System;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements de la description.
    /// </summary>
    public class DescriptionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Description du paramètre.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="description">Description du paramètre.</param>
        public DescriptionChangedEventArgs(string description)
        {
            // The description is the value just assigned and may be null or empty.
            Description = description;
        }
    }
}
