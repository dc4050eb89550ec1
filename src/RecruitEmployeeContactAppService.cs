/*
 * Manages an applicant's contact entries, where a newly saved default contact takes the default
 * flag over from the one that had it. Listing picks the contact type name in Arabic or in the
 * other language, by the current application language. Save first checks whether another contact
 * of the same applicant is already default. If the saved one is also default, the old default is
 * cleared in the same commit and the result carries a message saying so. Delete removes the row
 * and commits.
 */
using AutoMapper;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.OnlineRecruitment;



namespace BLL.OnlineRecruitment.AppService;

public class RecruitEmployeeContactAppService : IAppService.IRecruitEmployeeContactAppService, ILogData
{
    public LogData LogData { get; set; }

    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;

    public RecruitEmployeeContactAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public List<RecruitEmployeeContactDto> GetAll(int employeeCode)
    {
        // Arabic_Name is chosen only when the current language is Arabic. Name is used for every
        // other language.
        return _unitOfWork.Repository<RecRecruitEmployeeContact>().GetAllQueryable()
            .Where(p => p.RecruitEmployeeCode == employeeCode)
            .Select(p => new RecruitEmployeeContactDto
            {
                RecruitEmployeeContactCode = p.RecruitEmployeeContactCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                ContactTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic
                    ? p.ContactTypeCodeNavigation.Arabic_Name : p.ContactTypeCodeNavigation.Name,
                ContactValue = p.ContactValue,
                IsDefault = p.IsDefault,
                ContactTypeCode = p.ContactTypeCode,

            })
            .ToList();
    }

    public RecruitEmployeeContactDto GetById(int id)
    {
        var entity = _unitOfWork.Repository<RecRecruitEmployeeContact>().GetById(id);

        return _mapper.Map<RecruitEmployeeContactDto>(entity);
    }

    public OperationResult Save(RecruitEmployeeContactDto entityModel)
    {
        _unitOfWork.LogData = LogData;
        // Checked before any change. For an edit the contact itself is excluded, so re-saving the
        // current default does not count as a duplicate.
        var isDefaultDuplicated = IsDefaultDuplicated(entityModel);
        string msg = "";
        bool isDefaultChanged = false;
        var entity = _mapper.Map<RecRecruitEmployeeContact>(entityModel);

        // Saving a non-default contact never touches the existing default.
        if (isDefaultDuplicated && entityModel.IsDefault == true)
        {
            // Takes the first default row found. If several rows were default, only that one is
            // cleared.
            var itemToChange = GetIsDefaultItem(entityModel.RecruitEmployeeCode);
            itemToChange.IsDefault = false;
            var entityToChange = _mapper.Map<RecRecruitEmployeeContact>(itemToChange);
            _unitOfWork.Repository<RecRecruitEmployeeContact>().Edit(entityToChange.RecruitEmployeeContactCode, entityToChange);
            isDefaultChanged = true;

        }

        if (entityModel.RecruitEmployeeContactCode.HasValue)
        {
            _unitOfWork.Repository<RecRecruitEmployeeContact>().Edit(entity.RecruitEmployeeContactCode, entity);
        }
        else
        {
            _unitOfWork.Repository<RecRecruitEmployeeContact>().Add(entity);
        }
        // The cleared default and this contact are both saved in this single commit. Its count is
        // not checked, and Success is true whenever no exception is thrown.
        _unitOfWork.Commit();
        // Copies the code back so the caller's model holds a new contact's code after saving.
        entityModel.RecruitEmployeeContactCode = entity.RecruitEmployeeContactCode;
        if (isDefaultChanged)
        {
            msg = RecruitmentRes.SaveSuccessWithIsDefaultChange;
        }

        return new OperationResult
        {
            Success = true,
            Message = msg,
        };
    }

    private bool IsDefaultDuplicated(RecruitEmployeeContactDto entityModel)
    {
        return _unitOfWork.Repository<RecRecruitEmployeeContact>().GetAllQueryable()
            .Any(p => p.RecruitEmployeeCode == entityModel.RecruitEmployeeCode && p.IsDefault && p.RecruitEmployeeContactCode != entityModel.RecruitEmployeeContactCode);
    }

    /// <summary>
    /// Maps the first default contact of the applicant. Save only calls it after
    /// IsDefaultDuplicated has found one.
    /// </summary>
    private RecruitEmployeeContactDto GetIsDefaultItem(int recruitEmployeeCode)
    {
        var entity = _unitOfWork.Repository<RecRecruitEmployeeContact>().GetAllQueryable()

            .Where(p => p.RecruitEmployeeCode == recruitEmployeeCode && p.IsDefault).FirstOrDefault();
        return _mapper.Map<RecruitEmployeeContactDto>(entity);
    }

    /// <summary>
    /// Returns the commit count. No disk cleanup is done here.
    /// </summary>
    public int Delete(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.Repository<RecRecruitEmployeeContact>().GetById(id);
        _unitOfWork.Repository<RecRecruitEmployeeContact>().Remove(entity);
        return _unitOfWork.Commit();
    }
}
