/*
 * Declares a service contract whose one operation deletes data selected by a year key.
 */
using norreVel.Domain;
using norreVel.Domain.DTOs;

namespace norreVel.Interface.Service
{
    public interface ItsbOpenEstimateSettingService
    {
        int DeleteDataByKeys(int ptsbYear);

    }
}
