/*
 * Keeps an in-memory map from container name to a set of parameter indexes. Both Store overloads
 * create a container's set on first use and merge into it afterwards, so duplicate indexes
 * collapse. LoadByContainerName reads the set back. The map lives only as long as this instance.
 */
using ElreVio.ContainersVer2Module.DomainLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Provides access to the actual source of information to obtain parameter indexes.
    /// </summary>
    public class ContainerHiddenParametersIndexesRepository : IContainerHiddenParametersIndexesRepository
    {
        /// <summary>
        /// Storage of linked indexes.
        /// </summary>
        private readonly Dictionary<string, HashSet<int>> _linkedParametersIndexes;

        public ContainerHiddenParametersIndexesRepository()
        {
            _linkedParametersIndexes = new Dictionary<string, HashSet<int>>();
        }

        public void Store(string containerName, IEnumerable<int> indexes)
        {
            // Whitespace-only names are rejected as well as null and empty ones, all with
            // ArgumentNullException.
            if(string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException(nameof(containerName));
            }

            // Enumerates the caller's sequence once. A null sequence throws ArgumentNullException
            // from ToList.
            indexes = indexes.ToList();

            if (!_linkedParametersIndexes.ContainsKey(containerName))
            {
                _linkedParametersIndexes.Add(containerName, new HashSet<int>(indexes));
            }
            else
            {
                // Merges into the existing set. For example, stored {1, 2} plus incoming [2, 3]
                // gives {1, 2, 3}.
                foreach (int index in indexes)
                {
                    _linkedParametersIndexes[containerName].Add(index);
                }
            }
        }

        public void Store(string containerName, int index)
        {
            if (string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException(nameof(containerName));
            }

            if (_linkedParametersIndexes.ContainsKey(containerName))
            {
                _linkedParametersIndexes[containerName].Add(index);
            }
            else
            {
                // First index for a new container becomes a one-element set.
                _linkedParametersIndexes.Add(containerName, new HashSet<int>(Enumerable.Repeat(index, 1)));
            }
        }

        /// <summary>
        /// Recovers linked parameters indexes by container name.
        /// </summary>
        /// <param name="containerName">The container name.</param>
        /// <returns>Те индексы, что были привязаны к контейнеру.</returns>
        public IEnumerable<int> LoadByContainerName(string containerName)
        {
            if(string.IsNullOrWhiteSpace(containerName))
            {
                throw new ArgumentNullException(nameof(containerName));
            }

            if(!_linkedParametersIndexes.TryGetValue(containerName, out var indexes))
            {
                // An unknown container yields an empty sequence, not null.
                return Enumerable.Empty<int>();
            }

            // Returns the stored set itself, so later Store calls for this name are visible
            // through a sequence returned earlier.
            return indexes;
        }
    }
}
