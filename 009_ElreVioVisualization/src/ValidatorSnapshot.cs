/*
 * Immutable record of one validator link: its type name and the next link's snapshot, so a
 * validator chain can be stored as nested snapshots.
 */
namespace ElreVio.Visualization
{
   public sealed class ValidatorSnapshot
   {
      #region Properties

      public string TypeName { get; }

      public ValidatorSnapshot NextValidator { get; }

      #endregion // Properties

      #region Constructors

      public ValidatorSnapshot(string typeName, ValidatorSnapshot nextValidator)
      {
         TypeName = typeName;
         NextValidator = nextValidator;
      }

      #endregion // Constructors
   }
}
