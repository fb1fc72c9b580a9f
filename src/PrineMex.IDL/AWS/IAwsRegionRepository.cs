using EntityFramework.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AWS
{
    /// <summary>
    /// Repository of AwsRegion rows; implemented by AwsRegionRepository in the data layer.
    /// </summary>
    public interface IAwsRegionRepository : IRepositoryBase<AwsRegion>, ILsGenericRepository<AwsRegion>
    {
    }
}
