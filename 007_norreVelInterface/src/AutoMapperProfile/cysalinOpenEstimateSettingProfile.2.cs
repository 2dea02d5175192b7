namespace norreVel.Interface.AutoMapperProfile
{

    using AutoMapper;
    using norreVel.Domain;
    using norreVel.Domain.DTOs;

    /// <summary>
    /// AutoMapper profile registering both mapping directions between the stored setting and its
    /// DTO.
    /// </summary>
    public class cysalinOpenEstimateSettingProfile : Profile
    {
        protected override void Configure()
        {
            Mapper.CreateMap<cysalinOpenEstimateSetting, cysalinOpenEstimateSettingDTO>();
            // Reverse map is declared separately; CreateMap defines one direction only.
            Mapper.CreateMap<cysalinOpenEstimateSettingDTO, cysalinOpenEstimateSetting>();
        }
    }

}
