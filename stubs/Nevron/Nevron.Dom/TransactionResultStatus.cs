// Stand-in for Nevron's statuses of a transaction.
namespace Nevron.Dom
{
    public enum TransactionResultStatus
    {
        Succeeded,
        Failed
    }
}
