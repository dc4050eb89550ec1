/*
 * Loads and saves a recruitment applicant's personal data, which is tied to a foreigner user
 * account. Reading finds the applicant by account code together with its files, maps it to a DTO
 * and takes a file name as the identity-card path. Saving first validates the model against
 * configuration flags and strips the uploaded paths down to bare file names. It then copies the
 * name and contact fields onto the account record. Inside one transaction scope it edits the
 * account, adds or edits the applicant, and replaces the identity-card file row. The CV and
 * identity-card bytes are written to disk only after that scope completes, and only when the last
 * commit reported changes.
 */
using AutoMapper;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using Microsoft.EntityFrameworkCore;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global.Resource;
using SharedKernel.OnlineRecruitment;
using DALTATO.Exceptions;
using System.Transactions;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitEmployeeAppService : CommonAppService, IAppService.IRecruitEmployeeAppService, ILogData, IAppService.ICommonAppService
    {
        /// <summary>
        /// Copied into the unit of work at the start of SavePersonalData, so changes made there
        /// carry this log context.
        /// </summary>
        public LogData LogData { get; set; }

        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public RecruitEmployeeDto GetRecruitEmployeeByForeignerUser(int foreignerUserCode)
        {
            // Throws CustomException with the no-data message when no applicant is linked to the
            // account. Files are included so the identity-card path can be read from them below.
            var employee = _unitOfWork.Repository<RecRecruitEmployee>()
                 .GetAllQueryable()
                 .Include(e => e.RecruitEmployeeFiles)

                 .FirstOrDefault(p => p.ForeignerUserCode == foreignerUserCode) ?? throw new CustomException(CommonRes.MsgNoData);

            var dto = _mapper.Map<RecruitEmployeeDto>(employee);
            // Takes the first mapped file name whatever its file type. Falls back to an empty
            // string when the file list is null or empty.
            dto.IdentityCardPath = dto.RecruitEmployeeFiles?
     .Select(f => f.FileName)
    .FirstOrDefault() ?? "";
            return dto;
        }

        /// <summary>
        /// Called only from inside the transaction scope in SavePersonalData, so the account update
        /// shares that scope.
        /// </summary>
        private void UpdateForeignerUser(ForeignerUser entityModel)
        {
            _unitOfWork.Repository<ForeignerUser>().Edit(entityModel.ForeignerUserCode, entityModel);
        }

        public int SavePersonalData(RecruitEmployeeDto model)
        {
            _unitOfWork.LogData = LogData;
            // Validation runs before anything is loaded or changed, so a missing required field
            // throws with no side effects.
            ValidatePersonalData(model);
            // Keeps only the file name, e.g. "uploads/cv.pdf" becomes "cv.pdf". A null path stays
            // null, and the file-write checks below rely on that.
            model.CVFilePath = Path.GetFileName(model.CVFilePath);
            model.IdentityCardPath = Path.GetFileName(model.IdentityCardPath);
            var result = 0;
            var foreigner = _unitOfWork.Repository<ForeignerUser>().GetById(model.ForeignerUserCode);
            foreigner.PersonalPhoto = model.PersonalPhoto;
            foreigner.Email = model.Email;
            foreigner.PhoneNumber = model.PhoneNumber;
            foreigner.Name = model.Name;
            foreigner.Arabic_Name = model.Arabic_Name;
            // TransactionScopeOption.Required joins an ambient transaction if there is one and
            // otherwise starts one. The work only becomes final when scope.Complete runs, so a
            // throw before that rolls back both the account and the applicant changes.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                UpdateForeignerUser(foreigner);
                var employeeEntity = _mapper.Map<RecRecruitEmployee>(model);
                // A positive code means an existing applicant to edit. Zero or a negative code
                // adds a new one.
                if (model.RecruitEmployeeCode > 0)
                {
                    _unitOfWork.Repository<RecRecruitEmployee>().Edit(employeeEntity.RecruitEmployeeCode, employeeEntity);
                }
                else
                {
                    _unitOfWork.Repository<RecRecruitEmployee>().Add(employeeEntity);
                }
                if (model.IdentityCardPath != null && model.IdentityCardFile != null)
                {
                    // This early commit lets a newly added applicant receive its generated code
                    // before the identity-card file row is created with that code.
                    _unitOfWork.Commit();
                    model.RecruitEmployeeCode = employeeEntity.RecruitEmployeeCode;
                    SaveIdentityCard(model);
                }



                // Its return value gates the file writes after the scope, so a zero result skips
                // writing both the CV and the identity-card bytes.
                result = _unitOfWork.Commit();
                model.RecruitEmployeeCode = employeeEntity.RecruitEmployeeCode;
                scope.Complete();
            }
            // Runs after the scope is disposed, so bytes reach disk only once the database work is
            // completed. A failed write leaves the saved rows in place.
            if (model.CvFile != null && result > 0 && model.CVFilePath != null)
            {
                CommonFunction.SaveByteFile(model.CVFilePath, model.CvFile, model.RecruitEmployeeCode, "PersonalData");

            }
            if (model.IdentityCardFile != null && result > 0 && model.IdentityCardPath != null)
            {
                // Differs from the CV call only by the extra "IdentityCard" argument, under the
                // same applicant code.
                CommonFunction.SaveByteFile(model.IdentityCardPath, model.IdentityCardFile, model.RecruitEmployeeCode, "PersonalData", "IdentityCard");

            }
            // Returns the applicant code, which for a new applicant is the one produced by the
            // commit. It is returned even when the commit result is zero.
            return model.RecruitEmployeeCode;
        }

        /// <summary>
        /// Reads all eight flags in one call. Identity number, gender and marital status are
        /// required only when both their Required and Show flags are on. Military status and birth
        /// date are required whenever their display flag alone is on.
        /// </summary>
        private void ValidatePersonalData(RecruitEmployeeDto model)
        {
            var configParameters = new List<string>() { "IsIdentityNumberRequired", "ShowIdentityNumber", "IsGenderRequired", "ShowGender", "IsMaritalStatusRequired", "ShowMaritalStatus", "REDisplayMilitaryStatus", "Rec_DisplayBirthDate" };

            var parameters = _unitOfWork.CommonRepository.GetConfigParameterByIds(configParameters);

            var IsIdentityNumberRequired = ConfigParameters.GetBoolConfig(parameters, "IsIdentityNumberRequired");
            var ShowIdentityNumber = ConfigParameters.GetBoolConfig(parameters, "ShowIdentityNumber");
            if (IsIdentityNumberRequired && ShowIdentityNumber && string.IsNullOrEmpty(model.IdentityNumber))
            {
                throw new CustomException(RecruitmentRes.IdentityNumberRequired);
            }
            var IsGenderRequired = ConfigParameters.GetBoolConfig(parameters, "IsGenderRequired");
            var ShowGender = ConfigParameters.GetBoolConfig(parameters, "ShowGender");
            if (IsGenderRequired && ShowGender && !model.GenderCode.HasValue)
            {
                throw new CustomException(RecruitmentRes.GenderRequired);
            }
            var IsMaritalStatusRequired = ConfigParameters.GetBoolConfig(parameters, "IsMaritalStatusRequired");
            var ShowMaritalStatus = ConfigParameters.GetBoolConfig(parameters, "ShowMaritalStatus");
            // A marital code of zero or less counts as not chosen.
            if (IsMaritalStatusRequired && ShowMaritalStatus && model.MaritalCode <= 0)
            {
                throw new CustomException(RecruitmentRes.MaritalRequired);
            }
            if (ConfigParameters.GetBoolConfig(parameters, "REDisplayMilitaryStatus"))
            {
                if (!model.MilitaryCode.HasValue)
                {
                    throw new CustomException(RecruitmentRes.MilitaryRequired);
                }

            }
            if (ConfigParameters.GetBoolConfig(parameters, "Rec_DisplayBirthDate"))
            {

                if (!model.BirthDate.HasValue)
                {
                    throw new CustomException(RecruitmentRes.BirthDateRequired);
                }

            }
        }




        /// <summary>
        /// Removes the first existing row with file type 1 for this applicant and adds a new row
        /// with the current file name. The caller commits right after, so the removal and the
        /// addition are saved together.
        /// </summary>
        private void SaveIdentityCard(RecruitEmployeeDto model)
        {
            var oldIdentityCard = _unitOfWork.Repository<RecruitEmployeeFile>().GetAllQueryable()
                .Where(f => f.FileTypeCode == 1).Where(f => f.RecruitEmployeeCode == model.RecruitEmployeeCode)
                .FirstOrDefault();
            if (oldIdentityCard != null)
            {
                _unitOfWork.Repository<RecruitEmployeeFile>().Remove(oldIdentityCard);
            }
            var identityCard = new RecruitEmployeeFile { FileName = model.IdentityCardPath, RecruitEmployeeCode = model.RecruitEmployeeCode, FileTypeCode = 1 };
            _unitOfWork.Repository<RecruitEmployeeFile>().Add(identityCard);
        }
    }
}
