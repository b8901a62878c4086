/*
 * Immutable device limits read by ReadDebugInfoCommand: a version plus the command and input
 * buffer sizes. WriteUserProgramCommandBlock uses InputBufferSize as the maximum fragment size.
 */
using System;
using System.Collections.Generic;
using Owen.General;

namespace ElreVio.OnlineDebugOpenHost
{
    public sealed class DeviceDebugInfo : ValueObject<DeviceDebugInfo>
    {
        private readonly Version _version;

        public ushort CommandBufferSize { get; }

        public ushort InputBufferSize { get; }

        public DeviceDebugInfo(Version version, ushort commandBufferSize, ushort inputBufferSize)
        {
            _version = version;
            CommandBufferSize = commandBufferSize;
            InputBufferSize = inputBufferSize;
        }

        /// <summary>
        /// Lists all three values, so two instances compare equal only when version and both sizes
        /// match.
        /// </summary>
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return _version;
            yield return CommandBufferSize;
            yield return InputBufferSize;
        }
    }
}
