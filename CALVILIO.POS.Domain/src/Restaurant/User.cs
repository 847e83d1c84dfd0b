using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class User : LogicalDeletionEntity<User>, IStylable, IAssignableToPosGroups
    {
        /// <summary>
        /// One shared instance, so its Style setter is disabled in NullUser to keep it from being
        /// changed through that setter.
        /// </summary>
        public static readonly User Null = new NullUser();

        private readonly IList<string> adminBookmarks;
        private readonly ISet<PosGroup> validPosGroups;
        private readonly IList<Fingerprint> fingerprints;

        private Style style;
        private UserProfile profile;
        private UserCompanyInfo companyInfo;
        private DateTime? autoClockOutMaxWorkedHours;

        public User() : this(string.Empty) { }
        public User(string name) : this(name, string.Empty) { }
        public User(string name, string password) : this (name, password, string.Empty) { }
        
        public User(string name, string password, string cardNumber)
        {
            // Only the name is checked. Password and card number may be null.
            Check.Require(name != null, "name no puede ser null");

            Name = name;
            this.style = new Style(name);
            // All three platform passwords start with the same value and can then diverge
            // independently.
            Password = password;
            SmartphonePassword = password;
            WebAdminPassword = password;
            CardNumber = cardNumber;
            // The language code starts null, while the other text fields start empty.
            LanguageCode = null;
            Profile = UserProfile.Null;
            ShowInPos = true;
            ShowInClockings = true;
            this.adminBookmarks = new List<string>();
            this.fingerprints = new List<Fingerprint>();
           
            this.validPosGroups = new HashSet<PosGroup>();
            
            // A new user is valid for every business group even though its group set is empty.
            this.ValidForAllPosGroups = true;
            SocialSecurityNumber = string.Empty;
            Nif = string.Empty;
            Telephone = string.Empty;
            Email = string.Empty;
            Address = new Address();
            Priority = 0;
            this.companyInfo = new UserCompanyInfo();
            this.autoClockOutMaxWorkedHours = null;

            UseDeliveryPlatform = false;
            AssignOrderUrl = string.Empty;
            UnassignOrderUrl = string.Empty;
            FullName = string.Empty;
            CardNumber2 = string.Empty;
        }

        /// <summary>
        /// Nombre del usuario (debe ser único)
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Contraseña a usar para acceder con este usuario desde el POS.
        /// </summary>
        public virtual string Password { get; set; }

        /// <summary>
        /// Contraseña para acceder con este usuario desde el smartphone Android
        /// </summary>
        public virtual string SmartphonePassword { get; set; }

        /// <summary>
        /// Contraseña para acceder con este usuario desde la administración web
        /// </summary>
        public virtual string WebAdminPassword { get; set; }

        /// <summary>
        /// Sirve para que el operador pueda fichar con esta tarjeta. Debe ser único ó NULO.
        /// </summary>
        public virtual string CardNumber { get; set; }

        /// <summary>
        /// Sirve para que el operador pueda fichar con esta segunda tarjeta. Debe ser único ó NULO.
        /// </summary>
        public virtual string CardNumber2 { get; set; }

        /// <summary>
        /// Código del idioma preferido del usuario, es el idioma del idóneo y camerero.
        /// </summary>
        public virtual string LanguageCode { get; set; }

        /// <summary>
        /// Número de la Seguridad Social.
        /// </summary>
        public virtual string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Nif del usuario.
        /// </summary>
        public virtual string Nif { get; set; }

        /// <summary>
        /// Teléfono del usuario.
        /// </summary>
        public virtual string Telephone { get; set; }

        /// <summary>
        /// Correo electrónico del usuario.
        /// </summary>
        public virtual string Email { get; set; }

        /// <summary>
        /// Dirección del usuario.
        /// </summary>
        public virtual Address Address { get; set; }

        /// <summary>
        /// Muestra al usuario en el POS
        /// </summary>
        public virtual bool ShowInPos { get; set; }

        /// <summary>
        /// Indica si el usuario es trainee (es un usuario que no está activado en el sistema).
        /// </summary>
        public virtual bool IsTrainee { get; set; }

        /// <summary>
        /// Prioridad del usuario a la hora de repartir los pedidos a domicilio en buzón
        /// (valor mayor, mayor prioridad en el reparto)
        /// </summary>
        public virtual int Priority { get; set; }

        /// <summary>
        /// Indica si el usuario es repartidor de pedidos a domicilio  
        /// </summary>
        public virtual bool IsDeliveryPerson { get; set; }

        /// <summary>
        /// Indica si el usuario gestiona los pedidos a domicilio a través de <see cref="DeliveryPlatform"/>
        /// </summary>
        public virtual bool UseDeliveryPlatform { get; set; }

        /// <summary>
        /// Url que el TPV invocará cuando se asigne un pedido a domicilio a este usuario
        /// </summary>
        public virtual string AssignOrderUrl { get; set; }

        /// <summary>
        /// Url que el TPV invocará cuando a este usuario le removan un pedido a domicilio
        /// </summary>
        public virtual string UnassignOrderUrl { get; set; }

        /// <summary>
        /// Nom que es mostra als fitxadors.
        /// </summary>
        public virtual string FullName { get; set; }

        /// <summary>
        /// Retorna el nom d'un usuari per als fitxadors.
        /// Si <see cref="FullName"/> no és buit s'utilitzar aquesta propietat.
        /// Si <see cref="FullName"/> és buit s'utilitza <see cref="Name"/>
        /// </summary>
        public virtual string GetNameForClocking()
        {
            // Only null or empty falls back to Name. A whitespace-only FullName is returned as is.
            return string.IsNullOrEmpty(FullName) ? Name : FullName;
        }

        /// <summary>
        /// Indica el temps màxim al que un treballador pot treballar consecutivament. En cas de que un treballador es passi del temps aquest sortirà
        /// automàticament.
        /// </summary>
        public virtual TimeSpan? AutoClockOutMaxWorkedHours
        {
            get
            {
                // Only the time of day of the stored value is returned. Only hours and minutes
                // survive a round trip through the setter; see the setter's example.
                return autoClockOutMaxWorkedHours == null ? (TimeSpan?)null : autoClockOutMaxWorkedHours.Value.TimeOfDay;
            }
            set
            {
                // Stored as a time on a fixed date, keeping hours and minutes and dropping
                // seconds. For example, 10:30:45 is stored as 1900-01-01 10:30 and reads back as
                // 10:30:00. The days part is lost, so 1.02:00 reads back as 02:00. A negative
                // value makes the DateTime constructor throw ArgumentOutOfRangeException.
                autoClockOutMaxWorkedHours = value == null ? (DateTime?)null : new DateTime(1900, 1, 1, value.Value.Hours, value.Value.Minutes, 0);
            }
        }

        /// <summary>
        /// Informació de la empresa del treballador.
        /// </summary>
        public virtual UserCompanyInfo CompanyInfo
        {
            get { return companyInfo; }
            set
            {
                Check.Require(value != null, "El valor no puede ser nulo");

                companyInfo = value;
            }
        }

        /// <summary>
        /// Indica si l'usuari es mostra als fitxadors o no.
        /// </summary>
        public virtual bool ShowInClockings { get; set; }

        /// <summary>
        /// Retorna una collection con los grupos de negocio a los que está asignado el usuario.
        /// Cuando la collección tiene un único elemento "<see cref="PosGroup.Null"/>", significa
        /// que está asignado a todos los grupos (equivale también a la propiedad
        /// <see cref="ValidForAllPosGroups"/> con valor true).
        /// </summary>
        public virtual IEnumerable<PosGroup> ValidPosGroups
        {
            get
            {
                // This exposes the internal set rather than a copy. Change it through AddPosGroups
                // and ClearPosGroups.
                return validPosGroups.AsEnumerable();
            }
        }
  
        /// <summary>
        /// Elimina todos los grupos de negocio asignados hasta el momento.
        /// Nota: El objeto PosGroup nunca será eliminado, ya sea a través de
        /// este método o cambiando el valor <see cref="ValidForAllPosGroups"/>.
        /// </summary>
        public virtual void ClearPosGroups()
        {
            this.validPosGroups.Clear();
        }
        
        public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            // The groups are materialised first, so a lazy sequence is enumerated once. A null
            // argument throws ArgumentNullException.
            validPosGroups.AddAll(groups.ToList());
        }

        /// <summary>
        /// Establece la collección de Huellas
        /// </summary>
        /// <param name="fingerprints">nueva collección de huellas</param>
        public virtual void SetFingerprints(IEnumerable<Fingerprint> fingerprints)
        {
            // Replaces the fingerprints rather than merging them. The new sequence is read after
            // the old entries are cleared.
            this.fingerprints.Clear();
            fingerprints.Each(x => this.fingerprints.Add(x));
        }

        /// <summary>
        /// Obtiene o establece si el usuario está asignado a todos los grupos de negocio
        /// </summary>
        public virtual bool ValidForAllPosGroups { get; set; }
                
        /// <summary>
        /// El perfil de seguridad del usuario (no puede ser nulo).
        /// </summary>
        public virtual UserProfile Profile
        {
            get { return profile ?? UserProfile.Null; }
            // UserProfile.Null is kept as a null field, and the getter maps null back to
            // UserProfile.Null, so callers of Profile never see null.
            set { profile = value == UserProfile.Null ? null : value; }
        }

        /// <summary>
        /// Obtiene una colección de enlaces a los favoritos del administrador.
        /// </summary>
        public virtual IList<string> AdminBookmarks
        {
            get
            {
                // Returns a read-only snapshot. Later bookmark changes are not reflected in it,
                // and writes to it throw NotSupportedException.
                return new List<string>(adminBookmarks).AsReadOnly();
            }
        }

        /// <summary>
        /// Obtiene una colección de huellas asociadas al usuario de forma read-only.
        /// </summary>
        public virtual IList<Fingerprint> Fingerprints
        {
            get
            {
                // Returns a read-only snapshot, as AdminBookmarks does. Use SetFingerprints to
                // change the list.
                return new List<Fingerprint>(fingerprints).AsReadOnly();
            }
        }

        /// <summary>
        /// Añade el identificador de un Estado de Pantalla a los favoritos del administrador.
        /// </summary>
        /// <param name="guid">identificador guid del estado de pantalla</param>
        public virtual void AddBookmark(string guid)
        {
            // Keeps bookmarks unique using case-sensitive string equality.
            if (!adminBookmarks.Contains(guid))
            {
                adminBookmarks.Add(guid);
            }
        }

        /// <summary>
        /// Elimina el identificador de un Estado de Pantalla de los favoritos del administrador.
        /// </summary>
        /// <param name="guid">identificador guid del estado de pantalla</param>
        public virtual void RemoveBookmark(string guid)
        {
            // Removing a guid that is not present does nothing.
            adminBookmarks.Remove(guid);
        }

        /// <summary>
        /// Obtiene el estilo del objeto.
        /// </summary>
        public virtual Style Style
        {
            get { return style; }
            // Subclasses may override this, as NullUser does to ignore writes.
            protected internal set { style = value; }
        }

        public override string ToString()
        {
            return string.Format("Usuario/{0}: {1}", Id, Name);
        }

        /// <summary>
        /// Determina si este usuario puede editar los datos del otro cumpliendo los siguientes requisitos:
        /// 
        /// *) Tiene permisos de administrador, ó su perfil de tipo <see cref="CustomProfile"/> contiene en su
        ///    lista de permisos de usuario el de edición (<see cref="CustomPermission.UserEditionPermission"/>)
        ///    y el perfil del otro usuario no es administrador.
        /// 
        /// *) Sus grupos de negocio deben incluir a todos e los grupos de negocio del otro usuario. Si el otro
        ///    usuario está asignado a todos los grupos (<see cref="ValidForAllPosGroups"/> a true), entonces
        ///    este usuario también debe cumplir esto mismo.
        /// </summary>
        public virtual bool CanEdit(User otherUser, out string reason)
        {
            // The group check runs only when the profile check passes. A denial caused by business
            // groups returns false with an empty reason.
            return CanManageProfile(
                otherUser.Profile,
                Permission.ManageAllUsers,
                cp => cp.UserEditionPermission,
                out reason)
                && otherUser.PosGroupsAreASubsetOf(this);
        }

        /// <summary>
        /// Determina si este usuario puede editar los datos del otro cumpliendo los siguientes requisitos:
        /// 
        /// *) Tiene permisos de administrador, ó su perfil de tipo <see cref="CustomProfile"/> contiene en su
        ///    lista de permisos de usuario el de edición (<see cref="CustomPermission.UserEditionPermission"/>)
        ///    y el perfil del otro usuario no es administrador.
        /// 
        /// *) Sus grupos de negocio deben incluir a todos e los grupos de negocio del otro usuario. Si el otro
        ///    usuario está asignado a todos los grupos (<see cref="ValidForAllPosGroups"/> a true), entonces
        ///    este usuario también debe cumplir esto mismo.
        /// </summary>
        public virtual bool CanEdit(User otherUser)
        {
            string reason;
            return CanEdit(otherUser, out reason);
        }

        /// <summary>
        /// Determina si este usuario puede eliminar a otro cumpliendo los siguientes requisitos:
        /// 
        /// *) Tiene permisos de administrador, ó su perfil de tipo <see cref="CustomProfile"/> contiene en su
        ///    lista de permisos de usuario el de eliminación (<see cref="CustomPermission.UserDeletionPermission"/>)
        ///    y el perfil del otro usuario no es administrador.
        /// 
        /// *) Sus grupos de negocio deben incluir a todos e los grupos de negocio del otro usuario. Si el otro
        ///    usuario está asignado a todos los grupos (<see cref="ValidForAllPosGroups"/> a true), entonces
        ///    este usuario también debe cumplir esto mismo.
        /// </summary>
        public virtual bool CanDelete(User otherUser, out string reason)
        {
            // Same shape as CanEdit: the group check is short-circuited, and a group denial leaves
            // the reason empty.
            return CanManageProfile(
                otherUser.Profile,
                Permission.DeleteAllUsers,
                cp => cp.UserDeletionPermission,
                out reason)
                && otherUser.PosGroupsAreASubsetOf(this);
        }

        /// <summary>
        /// Determina si este usuario puede eliminar a otro cumpliendo los siguientes requisitos:
        /// 
        /// *) Tiene permisos de administrador, ó su perfil de tipo <see cref="CustomProfile"/> contiene en su
        ///    lista de permisos de usuario el de eliminación (<see cref="CustomPermission.UserDeletionPermission"/>)
        ///    y el perfil del otro usuario no es administrador.
        /// 
        /// *) Sus grupos de negocio deben incluir a todos e los grupos de negocio del otro usuario. Si el otro
        ///    usuario está asignado a todos los grupos (<see cref="ValidForAllPosGroups"/> a true), entonces
        ///    este usuario también debe cumplir esto mismo.
        /// </summary>
        public virtual bool CanDelete(User otherUser)
        {
            string reason;
            return CanDelete(otherUser, out reason);
        }

        /// <summary>
        /// Decides the profile half of edit and delete rights. The first argument picks the
        /// all-users permission, and the selector picks the other user's custom permission to look
        /// for in this profile.
        /// </summary>
        public virtual bool CanManageProfile(
            UserProfile otherUserProfile,
            Permission allUserPermissions,
            Func<CustomProfile, CustomPermission> thisProfilePermission,
            out string reason)
        {
            // On success the reason is always the empty string.
            reason = string.Empty;
            // A holder of the all-users permission passes before the admin check, so it may also
            // manage admin users.
            if (Profile.GetPermissions().Contains(allUserPermissions))
            {
                return true;
            }
            if (otherUserProfile.IsAdmin)
            {
                reason = Localize.Text(Msg.MSG_PERMISSION_DENIED_FOR_MANAGE_ADMIN_USERS);
                return false;
            }
            // A user with no profile (UserProfile.Null) is not a CustomProfile, and is denied.
            var otherCustomUserProfile = otherUserProfile as CustomProfile;
            if (otherCustomUserProfile != null && Profile.GetCustomPermissions().Contains(thisProfilePermission(otherCustomUserProfile)))
            {
                return true;
            }
            reason = Localize.Text(
                Msg.MSG_PERMISSION_DENIED_FOR_MANAGE_USERS_WITH_PROFILE,
                otherUserProfile.Name);
            return false;
        }

        /// <summary>
        /// Indica si el usuario se puede asignar a los grupos de negocio que se le están pasando por parámetro.
        /// </summary>
        /// <param name="otherUser">El usuario con el que comparar los grupos de negocio.</param>
        /// <returns>True si el usuario que se pasan por parámetro está asignado a un subconjunto de los grupos de negocio
        /// a los que está asignado este usuario, false en caso contrario.</returns>
        public virtual bool CanManagePosGroups(User otherUser)
        {
            // This is the same group rule that CanEdit and CanDelete apply after their profile
            // check.
            return otherUser.PosGroupsAreASubsetOf(this);
        }

        /// <summary>
        /// Obtiene la contraseña asociada a este usuario correspondiente a la plataforma indicada.
        /// </summary>
        /// <param name="machineType">plataforma</param>
        /// <returns>contraseña correspondiente a la plataforma</returns>
        public virtual string GetPasswordFor(MachineType machineType)
        {
            switch (machineType)
            {
                case MachineType.SmartphoneOrTablet:
                    return SmartphonePassword;

                case MachineType.WebAdmin:
                    return WebAdminPassword;

                default:
                    // Every other machine type falls back to the POS password.
                    return Password;
            }
        }

        private class NullUser : User
        {
            public NullUser()
                : base(string.Empty, string.Empty)
            { }

            public override Style Style
            {
                get { return base.Style; }
                // Writes are ignored so the shared Null instance keeps its style.
                protected internal set { }
            }
        }
    }
}
