/*
 * Holds an ordered list of EnumString elements, the index of the selected one, and a unit. Every
 * index-taking member checks the index with IsIndexValid against Count and throws
 * EnumIndexOutOfBoundsException when it fails. State changes raise ValueChanged,
 * ItemVisibilityChanged, UnitChanged or StringValueChanged, each only when something actually
 * changed. Derived classes that use the protected constructor must call BuildList before anything
 * reads the list.
 */
using System;
using System.Collections.ObjectModel;

using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Utilities.Units;


namespace Persistent.Drivers.Parameters
{
    public class EnumParameter : SingleParameter
    {
        private Collection<EnumString> mElements;
        private Unit mUnit;

        /// <summary>
        /// Zero-based index into mElements. BuildList does not check it, so it can be out of range
        /// until Set is called.
        /// </summary>
        private int mCurrentElement;

        //event handlers

        public event EventHandler<EnumValueChangedEventArgs> ValueChanged;
        public event EventHandler<EnumItemVisibilityChangedEventArgs> ItemVisibilityChanged;
        public event EventHandler<EnumUnitChangedEventArgs> UnitChanged;
        public event EventHandler<EnumStringValueChangedEventArgs> StringValueChanged;

        //private methods

        private void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EnumValueChangedEventArgs(mCurrentElement));
        }

        private void OnItemVisibilityChanged()
        {
            if (ItemVisibilityChanged != null)
                ItemVisibilityChanged(this, new EnumItemVisibilityChangedEventArgs(Elements()));
        }

        private void OnItemStringValueChanged()
        {
            if (StringValueChanged != null)
                StringValueChanged(this, new EnumStringValueChangedEventArgs(Elements()));
        }

        private void OnUnitChanged()
        {
            if (UnitChanged != null)
                UnitChanged(this, new EnumUnitChangedEventArgs(Unit));
        }

        /// <summary>
        /// Validation comes before the equality test, so even an unchanged invalid index throws. A
        /// valid unchanged index raises no event.
        /// </summary>
        private void Set(int index)
        {
            if (IsIndexValid(index))
            {
                if (mCurrentElement != index)
                {
                    mCurrentElement = index;
                    OnValueChanged();
                }
            }
            else
            {
                throw new EnumIndexOutOfBoundsException(index, Count(), Name);
            }
        }

        //constructors

        public EnumParameter(string identifier, string name, Unit parameterUnit, string[] elements, int selected)
            : base(identifier, name)
        {
            mUnit = parameterUnit;
            BuildList(elements, selected);
        }

        /// <summary>
        /// Leaves mElements null, so Count and every element member throw until a derived
        /// constructor calls BuildList.
        /// </summary>
        protected EnumParameter(string identifier, string name, Unit parameterUnit)
            : base(identifier, name)
        {
            mUnit = parameterUnit;
        }

        //protected methods

        protected void BuildList(string[] elements, int selected)
        {
            // Replaces the list instead of clearing it. Earlier read-only views from Elements()
            // keep showing the old list.
            mElements = new Collection<EnumString>();

            foreach(string element in elements)
                mElements.Add(new EnumString(element));

            // Raises no ValueChanged, unlike setting Value, because it runs as part of building
            // the list.
            mCurrentElement = selected;
        }

        //public methods

        public Unit Unit
        {
            get { return mUnit; }
            set
            {
                if (mUnit != value)
                {
                    mUnit = value;
                    OnUnitChanged();
                }
            }
        }

        public string UnitToString()
        {
            return Utilities.Units.Tools.UnitToString(mUnit);
        }

        /// <summary>
        /// Valid indexes run from 0 to Count minus 1; an empty list rejects every index.
        /// </summary>
        public bool IsIndexValid(int index)
        {
            if (index < 0 || index >= Count())
                return false;

            return true;
        }

        #region EnumParameter basic methods
        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public void ChangeStringVisibility(int index, bool visible)
        {
            if (IsIndexValid(index))
            {
                if (mElements[index].Visible != visible)
                {
                    mElements[index].Visible = visible;
                    OnItemVisibilityChanged();
                }
            }
            else
            {
                throw new EnumIndexOutOfBoundsException(index, Count(), Name);
            }
        }

        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public void ChangeSeveralStringVisibility(int startIndex, int count, bool visible)
        {
            // Inclusive end index, so count 1 changes only startIndex. A count of 0 or less gives
            // an end before the start, which either throws or selects no elements.
            int maxIndex = startIndex + count - 1;

            if (!IsIndexValid(startIndex))
                throw new EnumIndexOutOfBoundsException(startIndex, Count(), Name);
            else if (!IsIndexValid(maxIndex))
                throw new EnumIndexOutOfBoundsException(maxIndex, Count(), Name);
            else
            {
                // Only changed elements are written, but one ItemVisibilityChanged follows the
                // loop even if no element changed.
                for (int index = startIndex; index <= maxIndex; index++)
                {
                    EnumString enumString = mElements[index];
                    if (enumString.Visible != visible)
                        enumString.Visible = visible;
                }
                OnItemVisibilityChanged();
            }
        }

        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public bool IsStringVisible(int index)
        {
            if (IsIndexValid(index))
                return mElements[index].Visible;
            else
                throw new EnumIndexOutOfBoundsException(index, Count(), Name);
        }

        /// <returns>
        /// The number of elements in the enum (visible or not visible).
        /// </returns>
        public int Count()
        {
            return mElements.Count;
        }

        /// <returns>
        /// The zero-indexed selected element.
        /// </returns>
        public int Value
        {
            get { return mCurrentElement; }
            set { Set(value); }
        }

        /// <exception cref="InvalidEnumElementStringException">
        /// Throws an exception if the entered string cannot be found.
        /// </exception>
        public void StringToValue(string value)
        {
            // Compares texts exactly and case-sensitively in list order. If texts repeat, the
            // first match is selected, so later duplicates can never be chosen this way.
            int count = 0;

            foreach (EnumString enumString in mElements)
            {
                if (enumString.Value.Equals(value))
                {
                    Set(count);
                    return;
                }
                count++;
            }

            throw new InvalidEnumElementStringException(value, Name);
        }

        public override string ValueToString()
        {
            // Returns an empty string rather than throwing when the list is empty or BuildList
            // stored an out-of-range selection.
            if (!IsIndexValid(mCurrentElement))
                return "";

            return mElements[mCurrentElement].Value;
        }
        #endregion

        #region methods string
        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public EnumString Element(int index)
        {
            if (IsIndexValid(index))
                return mElements[index];

            throw new EnumIndexOutOfBoundsException(index, Count(), Name);
        }

        /// <returns>
        /// An EnumStringCollection object containing a read-only collection of EnumStrings. 
        /// Such collection stores the value of the string and whether the string is visible 
        /// or not. 
        /// </returns>
        public ReadOnlyCollection<EnumString> Elements()
        {
            // Wraps the live list instead of copying it. Later replacements appear in it, and the
            // EnumString objects it returns can still be changed.
            return new ReadOnlyCollection<EnumString>(mElements);
        }

        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public void ChangeEnumStringValue(int index, string value)
        {
            // Puts a new EnumString in the list instead of editing the existing one; visibility is
            // carried over from the old object.
            if (IsIndexValid(index))
                mElements[index] = new EnumString(value, mElements[index].Visible);
            else
                throw new EnumIndexOutOfBoundsException(index, Count(), Name);
            
            // Reached only after a successful replacement, because the invalid-index path throws
            // first.
            OnItemStringValueChanged();
        }
        #endregion

        public override void Accept(IParameterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
