/*
 * Declares asynchronous checking and requesting of the battery-optimization exemption, each
 * yielding a Xamarin.Essentials PermissionStatus.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DaldeLia
{
    public interface IRequestIgnoreBatteryOptimizationPermission
    {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
    }
}
