/*
 * Builds the editing view of a user profile: the permissions the profile holds, and the full
 * catalogue of permissions it could hold. Both lists become PermissionDTO arrays sorted by
 * application and then description. Built-in permissions go through the permission mapper and
 * custom ones through the custom permission mapper. The catalogue of custom permissions is read
 * from the repository on every call.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserProfileToUserProfileForEditionDTOMapper : IMapper<UserProfile, UserProfileForEditionDTO>
	{
		private readonly IMapper<Permission, PermissionDTO> permissionMapper;
		private readonly IMapper<CustomPermission, PermissionDTO> customPermissionMapper;
		private readonly ICustomPermissionRepository customPermissionRepository;

		public UserProfileToUserProfileForEditionDTOMapper(
			IMapper<Permission, PermissionDTO> permissionMapper,
			IMapper<CustomPermission, PermissionDTO> customPermissionMapper,
			ICustomPermissionRepository customPermissionRepository)
		{
			this.permissionMapper = permissionMapper;
			this.customPermissionMapper = customPermissionMapper;
			this.customPermissionRepository = customPermissionRepository;
		}

		/// <summary>
		/// Drops the permissions that PermissionHelper reports as obsolete before mapping, so a
		/// profile that still stores them does not list them as held.
		/// </summary>
		private IEnumerable<PermissionDTO> MapNonObsoletePermissionsFrom(IEnumerable<Permission> permissions)
		{
			return permissions
				.Where(p => !PermissionHelper.IsObsolete(p))
				.Select(p => permissionMapper.Map(p))
				.ToArray();
		}

		public UserProfileForEditionDTO Map(UserProfile source)
		{
			var permissions = MapNonObsoletePermissionsFrom(source.GetPermissions())
				.Concat(source.GetCustomPermissions().Select(customPermissionMapper.Map))
				.ToArray();


			// The catalogue is the full list from PermissionHelper and is not filtered for
			// obsolete permissions, unlike the profile's own list.
			var existingPermissions = PermissionHelper.GetPermissions().Select(p => permissionMapper.Map(p))
				.Concat(customPermissionRepository.FindAll().Select(customPermissionMapper.Map))
				.ToArray();

			return new UserProfileForEditionDTO
			{
				Id = source.Id,
				Name = source.Name,
				IsAdmin = source.IsAdmin,
				Permissions = Sort(permissions),
				ExistingPermissions = Sort(existingPermissions)
			};
		}

		/// <summary>
		/// LINQ ordering is stable, so entries that tie on both application and description keep
		/// their input order.
		/// </summary>
		private PermissionDTO[] Sort(PermissionDTO[] permissions)
		{
			return permissions
				.OrderBy(x => x.Application)
				.ThenBy(x => x.Description)
				.ToArray();
		}
	}
}
