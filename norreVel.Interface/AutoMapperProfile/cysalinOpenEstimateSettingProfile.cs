/*
 * Registers AutoMapper maps in both directions between the setting entity and its DTO.
 */
using AutoMapper;
using norreVel.Domain;
using norreVel.Domain.DTOs;

namespace norreVel.Interface.AutoMapperProfile
{
    public class cysalinOpenEstimateSettingProfile : Profile
    {
        public cysalinOpenEstimateSettingProfile()
        {
            CreateMap<cysalinOpenEstimateSetting, cysalinOpenEstimateSettingDTO>();

            // The reverse map lets an incoming DTO be turned back into an entity.
            CreateMap<cysalinOpenEstimateSettingDTO, cysalinOpenEstimateSetting>();
        }
    }
}
