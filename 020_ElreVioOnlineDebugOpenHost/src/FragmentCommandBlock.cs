/*
 * One piece of a packed command block: its data bytes and an offset sent ahead of them. Instances
 * are immutable and compared by every data byte and by the offset, which lets a repacked block be
 * checked against the one last written.
 */
using System.Collections.Generic;
using System.Linq;
using Owen.General;

namespace ElreVio.OnlineDebugOpenHost
{
    public sealed class FragmentCommandBlock : ValueObject<FragmentCommandBlock>
    {
        private readonly ushort _offset;
        private readonly byte[] _data;

        public ushort Offset => _offset;

        public IEnumerable<byte> GetData()
        {
            return _data;
        }

        public FragmentCommandBlock(IEnumerable<byte> data, ushort offsetUntilEnd)
        {
            // Copies the input, so later changes to the source sequence do not affect the
            // fragment.
            _data = data.ToArray();
            _offset = offsetUntilEnd;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            foreach (var d in _data)
            {
                yield return d;
            }
            yield return _offset;
        }

        public FragmentCommandBlock Add(FragmentCommandBlock other)
        {
            // Appends the other fragment's data and keeps this fragment's offset; the other
            // fragment's offset is dropped.
            return new FragmentCommandBlock(_data.Concat(other._data), _offset);
        }

        public override string ToString()
        {
            return $"{nameof(FragmentCommandBlock)}[Offset={_offset}, DataSize={_data.Length}]";
        }
    }
}
