// Stand-in for the vendor library Owen.General: a variable of the built program.
namespace Owen.General.Interfaces
{
    public interface IRealVariable
    {

        /// <summary>The value in the simulation, as the device stores it (little-endian bytes).</summary>
        byte[] ValueSimulator { get; set; }
    }
}
