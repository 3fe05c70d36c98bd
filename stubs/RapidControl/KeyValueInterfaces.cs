// Stand-in for the host program's SDK (Agilent.RapidControl.KeyValueInterfaces and
// .KeyValueIdentificationInterfaces), written from the driver's own code: only the types and
// members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValue
    {
        string ID { get; set; }
    }

    public interface IRCKeyValueString : IRCKeyValue
    {
        string Value { get; set; }
    }

    public interface IRCKeyValueInt : IRCKeyValue
    {
        int Value { get; set; }
    }

    public interface IRCKeyValueDouble : IRCKeyValue
    {
        double Value { get; set; }
    }

    public interface IRCKeyValueBool : IRCKeyValue
    {
        bool Value { get; set; }
    }

    public interface IRCKeyValueCollection : IRCKeyValue
    {
        void Add(IRCKeyValue entry);
        IRCKeyValue AddNewEntry(string ID);
        void Clear();
        IRCKeyValue[] Entries { get; set; }
        void InsertAt(int entryIndex, IRCKeyValue entry);
        IRCKeyValue InsertNewEntry(int entryIndex, string ID);
        void RemoveAt(int entryIndex);
        void RemoveID(string ID);
    }
}

namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentification
    {
        string ID { get; set; }
        string Name { get; }
    }

    public interface IRCKeyIdentificationDouble : IRCKeyIdentification
    {
        double MinValue { get; }
        double MaxValue { get; }
        string Unit { get; }
    }

    public interface IRCKeyIdentificationInt : IRCKeyIdentification
    {
        int MinValue { get; }
        int MaxValue { get; }
        string Unit { get; }
    }

    public interface IRCKeyIdentificationBool : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationString : IRCKeyIdentification
    {
    }

    public interface IRCKeyIdentificationCollection : IRCKeyIdentification
    {
        IRCKeyIdentification[] Entries { get; }
    }
}
