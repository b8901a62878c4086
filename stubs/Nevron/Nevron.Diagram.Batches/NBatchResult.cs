// Stand-in for Nevron's result of a batch operation.
using Nevron.Dom;

namespace Nevron.Diagram.Batches
{
    public class NBatchResult : NTransactionResult
    {
        public NBatchResult(bool succeeded) : base(succeeded)
        {
        }
    }
}
