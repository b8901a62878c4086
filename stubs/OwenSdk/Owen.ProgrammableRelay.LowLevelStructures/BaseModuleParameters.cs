// Stand-in for the IDE SDK's base of an extension module's configuration block for the code generator:
// the block is the derived class's _parameters packed for the generator's architecture, and its size is
// the one the derived class measured (_size).
using System;
using System.Reflection;
using Owen.ProgrammableRelay.Helper;

namespace Owen.ProgrammableRelay.LowLevelStructures
{
    public abstract class BaseModuleParameters
    {
        private readonly IGeneratorFacade _generatorFacade;

        protected BaseModuleParameters(IGeneratorFacade generatorFacade)
        {
            _generatorFacade = generatorFacade ?? throw new ArgumentNullException(nameof(generatorFacade));
        }

        public uint Size => (uint)GetField("_size");

        public byte[] ToArray()
        {
            var block = Bingo.Pack(GetField("_parameters"), _generatorFacade.Architecture);
            Array.Resize(ref block, (int)Size);
            return block;
        }

        private object GetField(string name)
        {
            return GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
        }
    }
}
