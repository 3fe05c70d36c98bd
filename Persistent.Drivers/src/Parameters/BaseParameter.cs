using System;
using System.Collections.Generic;
using System.Globalization;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Classe de base des paramètres.
    /// </summary>
    public abstract class BaseParameter
    {
        /// <summary>
        /// Nom du paramètre.
        /// </summary>
        private string mName;

        /// <summary>
        /// Description du paramètre.
        /// </summary>
        private string mDescription;

        /// <summary>
        /// Evènement du changement du nom.
        /// </summary>
        public event EventHandler<NameChangedEventArgs> NameChanged;

        /// <summary>
        /// Evènement du changement de la description.
        /// </summary>
        public event EventHandler<DescriptionChangedEventArgs> DescriptionChanged;

        /// <summary>
        /// Accepte le visiteur générique.
        /// Travaille en dispatch dynamique sur la méthode Visit dans le visiteur.
        /// </summary>
        /// <param name="visitor">Le visiteur.</param>
        public abstract void Accept(IParameterVisitor visitor);

        /// <summary>
        /// Accesseur du parent.
        /// </summary>
        public ContainerParameter Parent { get; internal set; }

        /// <summary>
        /// Identifiant du paramètre.
        /// (unique au sein du conteneur dont l'instance est membre).
        /// </summary>
        private string mIdentifier;
        /// <summary>
        /// Accesseur en lecture seule de l'identifiant du paramètre.
        /// </summary>
        public string Identifier
        {
            get
            {
                return mIdentifier;
            }
        }

        /// <summary>
        /// Accesseur du nom du paramètre.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                // on ne lève l'évènement que si le nom du paramètre change.
                if (value != mName)
                {
                    mName = value;
                    OnNameChanged();
                }
            }
        }

        /// <summary>
        /// Accesseur de la description du paramètre.
        /// </summary>
        public string Description
        {
            get
            {
                return mDescription;
            }

            set
            {
                // on ne lève l'évènement que si la valeur de la description change.
                if (value != mDescription)
                {
                    mDescription = value;
                    OnDescriptionChanged();
                }
            }
        }

        /// <summary>
        /// Construit une chaîne en concaténant les identifiants de chaque paramètre de la hiérarchie,
        /// en partant du plus haut (non inclu) jusqu'au (inclu) paramètre courant.
        /// Méthode récursive en remontant les parents.
        /// </summary>
        /// <param name="separator">Caractère à utiliser pour séparer les identifiants.</param>
        /// <returns>La chaîne construite.</returns>
        public string BuildPathOfIdentifiers(char separator)
        {
            // The path starts as this parameter's own identifier and is extended leftwards; with
            // no parent the result is just the identifier, with no separator.
            string builtPath = Identifier;
            IList<BaseParameter> parentList = BuildParentList();
            // on commence par la fin pour insérer en tête dans builtPath
            for (int parentIndex = parentList.Count - 1; parentIndex >= 0; parentIndex--) // on n'emploie pas foreach pour être sûr de l'ordre inverse des indices.
            {
                // Walking from the direct parent up to the root, each identifier plus separator is
                // prepended. Example: root "A", parent "B", self "C", separator '.' gives "A.B.C".
                builtPath = builtPath.Insert(0, string.Format(CultureInfo.InvariantCulture, "{0}{1}", parentList[parentIndex].Identifier, separator)); // on construit la chaîne à la volée avec un insert
            }
            return builtPath;
        }

        /// <summary>
        /// Construit la liste des parents de ce paramètre.
        /// </summary>
        /// <returns>La liste des parents depuis le plus haut jusqu'au père direct (inclus).</returns>
        public IList<BaseParameter> BuildParentList()
        {
            List<BaseParameter> parentList = new List<BaseParameter>();
            // Inserting each ancestor at position 0 while climbing leaves the root first and the
            // direct parent last; a parameter with no parent yields an empty list.
            for (ContainerParameter parent = Parent; parent != null; parent = parent.Parent)
            {
                parentList.Insert(0, parent);
            }
            return parentList;
        }

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected virtual void OnNameChanged()
        {
            if (NameChanged != null)
            {
                NameChanged(this, new NameChangedEventArgs(mName));
            }
        }

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected virtual void OnDescriptionChanged()
        {
            if (DescriptionChanged != null)
            {
                DescriptionChanged(this, new DescriptionChangedEventArgs(mDescription));
            }
        }

        /// <summary>
        /// Constructeur (paramètre partagé non partagé).
        /// </summary>
        /// <param name="identifier">L'identifiant du paramètre dans son conteneur voire une référence générique sur un paramètre.</param>
        /// <param name="name">Le nom du paramètre / un nom d'affichage.</param>
        protected BaseParameter(string identifier, string name)
        {
            mIdentifier = identifier;

            // The description starts equal to the name, and neither assignment raises an event,
            // because handlers cannot be attached before construction ends.
            mName = name;
            mDescription = name;
        }
    }
}
