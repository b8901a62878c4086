// Stand-in for Nevron's result of a document transaction: it succeeded while all that it combines did.
namespace Nevron.Dom
{
    public class NTransactionResult
    {
        public NTransactionResult(string name)
        {
        }

        public NTransactionResult(bool succeeded)
        {
            Status = succeeded ? TransactionResultStatus.Succeeded : TransactionResultStatus.Failed;
        }

        public bool Succeeded => Status == TransactionResultStatus.Succeeded;

        public TransactionResultStatus Status { get; set; }

        public System.Collections.Generic.List<string> ErrorLog { get; } = new System.Collections.Generic.List<string>();

        public void LogError(System.Exception exception) => ErrorLog.Add(exception.Message);

        public void Combine(NTransactionResult result, bool stopOnFailure)
        {
            if (!result.Succeeded)
            {
                Status = TransactionResultStatus.Failed;
            }
        }
    }
}
