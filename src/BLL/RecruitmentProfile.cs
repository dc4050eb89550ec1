/*
 * Defines the AutoMapper maps between data entities and their DTOs. The employee-file and
 * job-applying-stage maps run only from entity to DTO. Every other map is two-way through
 * ReverseMap.
 */
using AutoMapper;
using DAL.OnlineRecruitment.Entities;
using Models.OnlineRecruitment;

namespace BLL.OnlineRecruitment;

public class RecruitmentProfile : Profile
{
    public RecruitmentProfile()
    {
        // On the DTO-to-entity direction, RecruitEmployeeFiles is not mapped, so a mapped entity
        // never takes its file list from the DTO; the entity-to-DTO direction still fills the
        // DTO's list.
        CreateMap<RecRecruitEmployee, RecruitEmployeeDto>().ReverseMap()
            .ForMember(e => e.RecruitEmployeeFiles, o => o.Ignore());
        CreateMap<RecruitEmployeeFile, RecruitEmployeeFileDto>();
        CreateMap<RecRecruitEmployeeCertificate, RecruitEmployeeCertificateDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeContact, RecruitEmployeeContactDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeEducation, RecruitEmployeeEducationDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeExperiance, RecruitEmployeeExperianceDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeReference, RecruitEmployeeReferenceDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeSkill, RecruitEmployeeSkillDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeTraining, RecruitEmployeeTrainingDto>().ReverseMap();
        CreateMap<RecRecruitEmployeeUndeclaredPosition, RecruitEmployeeUndeclaredPositionDto>().ReverseMap();
        CreateMap<RecJobApplyingStage, JobApplyingStagesDto>();
    }
}
