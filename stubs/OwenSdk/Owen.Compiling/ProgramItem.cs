// Stand-in for the IDE SDK's compiled program of a document (the simulation reads its variables' values).
using System;
using Owen.ProgrammableRelay;

namespace Owen.Compiling
{
    public class ProgramItem
    {
        public ProgramItem(Guid ownerDocumentId, ProgramCode program)
        {
            OwnerDocumentId = ownerDocumentId;
            Program = program;
        }

        public Guid OwnerDocumentId { get; }

        public ProgramCode Program { get; }
    }
}
