/*
 * Declares two lock-setting calls, plus a boolean query and a setter for ignoring battery
 * optimization.
 */
namespace DaldeLia
{
    public interface ISet_Locks
    {     

        void CSet_Locks_New();

        void Set_Locks();

        bool IsIgnoringBatteryOpt();

        void Set_Ignore_Battery_Opt();
    }
}
