/*
 * Grants the DisplayBitLockerTab permission to each role that already holds every permission in a
 * fixed list of 23 BitLocker, LAPS and MTPM permissions. Roles that already have the tab
 * permission are skipped, so running it again adds nothing. Each changed role is saved on its own
 * through the role repository, using the caller's context.
 */
using System;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using EntityFramework.Toolkit;

namespace PrineMex.BL
{
    public class RoleManager : IRoleManager
    {
        private readonly IRoleRepository _roleRepository;
        private readonly IPermissionRepository _permissionRepository;
        public RoleManager(IRoleRepository roleRepository, IPermissionRepository permissionRepository)
        {
            _roleRepository = roleRepository ?? throw new ArgumentNullException(nameof(roleRepository));
            _permissionRepository = permissionRepository ?? throw new ArgumentNullException(nameof(permissionRepository));
        }

        /// <summary>
        /// This method is used for adding new permissions added to or existing roles.
        /// The list of tblrole member ('Administrator','Editor','Service Manager','User') is fixed and only one bitlocker permision will be added for each system roles.
        /// Each new permission requires adding that permission id in an if condition in the method.
        /// Please use this consistently.
        /// </summary>
        public void AddBitlockerPermissions(IDbContext context)
        {
            var bitLockerPermissions = new[] { PermissionType.ViewBitlockerCertificate,
                                               PermissionType.EditBitlockerCertificate,
                                               PermissionType.ViewBitlockerpupserttime,
                                               PermissionType.DisplayFetchBitlockerTab,
                                               PermissionType.DisplayExpiredCertificateTab,
                                               PermissionType.DisplayArchivedCertificateTab,
                                               PermissionType.DisplaylicensedexpiredCertificateTab,
                                               PermissionType.BitLockerPageUpsertDateColumn,
                                               PermissionType.MTPMPageUpsertDateColumn,
                                               PermissionType.LAPSPageUpsertDateColumn,
                                               PermissionType.CertificateExpiredGroupByConlumn,
                                               PermissionType.DisplayFailedSecureBootTab,
                                               PermissionType.DisplayWinRmFailedSecureBootTab,
                                               PermissionType.LAPSPage,
                                               PermissionType.LAPSViewExportOptions,
                                               PermissionType.LAPSViewSelfServicePasswordManagement,
                                               PermissionType.LAPSViewHideLapsPassword,
                                               PermissionType.LAPSViewCopyLapsPassword,
                                               PermissionType.BitlockerReport,
                                               PermissionType.BitlockerReportRestorPermission,
                                               PermissionType.MTPM,
                                               PermissionType.MTPMViewCertificate,
                                               PermissionType.MTPMEditCertificate };
            // The tab permission entity is loaded once and the same instance is added to each
            // qualifying role.
            var bitLockerTabPermission = _permissionRepository.GetByPermissionId((int)PermissionType.DisplayBitLockerTab, context);
            foreach (var role in _roleRepository.GetAllRoles(context))
            {
                // Quick skip: a role with fewer than 23 permissions cannot hold all 23 distinct
                // required ones.
                if (role.Permissions.Count >= bitLockerPermissions.Length)
                {
                    if (role.Permissions.All(p => p.PermissionId != (int)PermissionType.DisplayBitLockerTab))
                    {
                        // True when at least one required permission is missing.
                        var isPermissionMissing = false;
                        foreach (var permission in bitLockerPermissions)
                        {
                            // A role is left unchanged as soon as one required permission id is
                            // absent from its permissions.
                            if (role.Permissions.AsEnumerable().All(p => p.PermissionId != (int)permission))
                            {
                                isPermissionMissing = true;
                                break;
                            }
                        }
                        if (!isPermissionMissing)
                        {
                            role.Permissions.Add(bitLockerTabPermission);
                            _roleRepository.UpdateAndSave(role, context);
                        }
                    }
                }
            }
        }
    }
}
