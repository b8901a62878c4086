// Stand-in for Nevron's result of a document transaction: it succeeded while all that it combines did.
namespace Nevron.Dom
{
    public class NTransactionResult
    {
        public NTransactionResult(string name)
        {
            Name = name;
            Succeeded = true;
        }

        public NTransactionResult(bool succeeded)
        {
            Succeeded = succeeded;
        }

        public string Name { get; }

        public bool Succeeded { get; private set; }

        public TransactionResultStatus Status => Succeeded ? TransactionResultStatus.Succeeded : TransactionResultStatus.Failed;

        public void Combine(NTransactionResult result, bool stopOnFailure)
        {
            Succeeded &= result.Succeeded;
        }
    }
}
