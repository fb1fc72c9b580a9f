using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace PrineMex.DL.Tests
{
    public class DatabaseContextModelTests
    {
        /// <summary>
        /// Builds the DatabaseContext model from every map of the data layer for SQL Server 2008
        /// and generates its mapping views, without a server: a map that EF6 rejects fails.
        /// </summary>
        [Fact]
        public void ModelAndMappingViewsBuildFromAllMaps()
        {
            // The service runs on SQL Server (ServiceStart sets this from its config); AMQDefinitionMap reads it.
            Infrastructure.DB.Instance.IsSqlServer = true;
            DbConfiguration.Loaded += (sender, args) =>
                args.ReplaceService<IManifestTokenResolver>((resolver, key) => new FixedManifestToken());

            using (var context = new DatabaseContext(new SqlConnection("Data Source=127.0.0.1;Initial Catalog=none")))
            {
                var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
                var mappings = (StorageMappingItemCollection)workspace.GetItemCollection(DataSpace.CSSpace);
                var errors = new List<EdmSchemaError>();
                var views = mappings.GenerateViews(errors);

                Assert.False(errors.Any(), string.Join("\n", errors.Select(e => e.Message)));
                Assert.Contains(views.Keys, set => set.Name == "Assets" || set.ElementType.Name == "Asset");
            }
        }

        private sealed class FixedManifestToken : IManifestTokenResolver
        {
            public string ResolveManifestToken(System.Data.Common.DbConnection connection)
            {
                return "2008";
            }
        }
    }
}
