using Common.Enums;
using System;
using System.ServiceProcess;

namespace Common.Core.WindowsService
{
    /// <summary>
    /// Reads the state of a Windows service of the program.
    /// </summary>
    public static class ServiceTools
    {
        /// <summary>
        /// Running or stopped; a service the system does not have (or a system without Windows
        /// services) gives API_NOT_INSTALLED.
        /// </summary>
        public static StatusWinService CheckStatusService(string name)
        {
            try
            {
                using (var service = new ServiceController(name))
                {
                    return service.Status == ServiceControllerStatus.Running ? StatusWinService.API_RUNNING : StatusWinService.API_STOPPED;
                }
            }
            catch (Exception)
            {
                return StatusWinService.API_NOT_INSTALLED;
            }
        }
    }
}
