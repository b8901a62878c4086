/*
 * A library factory that does nothing: InitializeLibrary ignores its arguments, and the private
 * constructor makes the shared Instance the only way to get one.
 */
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
   public class EmptyLibraryFactory : ILibraryFactory
   {
      #region Properties

      public static ILibraryFactory Instance { get; } = new EmptyLibraryFactory();

      #endregion // Properties

      #region Constructors

      private EmptyLibraryFactory() { }

      #endregion // Constructors

      #region Methods

      public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument) { }

      #endregion // Methods
   }
}
