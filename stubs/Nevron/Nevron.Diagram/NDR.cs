// Stand-in for Nevron's diagram resource names.
namespace Nevron.Diagram
{
    public static class NDR
    {
        public const string NameConnectorsStyleSheet = "Connectors";

        public const string TransactionPaste = "Paste";
    }
}
