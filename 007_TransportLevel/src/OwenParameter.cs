/*
 * Describes one device parameter: a hash and a value converter fixed at construction, plus a
 * mutable Value and an optional Index flagged by HasIndex. The converter turns Value into bytes
 * and back. Because the class is serializable, the converter is serialized with it.
 */
using System;
using TransportLevel.Interfaces;

namespace TransportLevel {
    [Serializable]
    public sealed class OwenParameter {
        private int _index;

        public int Index {
            get {
                return _index;
            }
            set {
                _index = value;
            }
        }

        private bool _hasIndex;
        private readonly ushort _hash;
        private readonly ITypeValueConverter _valueConverter;
        private object _value;

        public ushort Hash {
            get {
                return _hash;
            }
        }

        public bool HasIndex {
            get {
                return _hasIndex;
            }
            set {
                _hasIndex = value;
            }
        }

        public object Value {
            get {
                return _value;
            }
            set {
                _value = value;
            }
        }

        public ITypeValueConverter ValueConverter {
            get {
                return _valueConverter;
            }
        }

        /// <summary>
        /// hasIndex defaults to false. A null converter throws at once, and the field is readonly,
        /// so ValueConverter is never null.
        /// </summary>
        public OwenParameter(ushort hash, ITypeValueConverter valueConverter, bool hasIndex = false) {
            if (valueConverter == null) {
                throw new ArgumentNullException("valueConverter");
            }
            _hash = hash;
            _hasIndex = hasIndex;
            _valueConverter = valueConverter;
        }
    }
}
