/*
 * Holds an email and password pair whose values are never null and are always stored trimmed.
 */
using System.Xml.Serialization;
using CALVILIO.Common;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.Configuration
{
	using System;

	public class MyAgoraUser
	{
		private string email;
		private string password;

		public MyAgoraUser()
		{
			Email = "";
			Password = "";
		}

		public string Email
		{
			get { return email; }
			// Example: " a@b " is stored as "a@b", and null becomes an empty string.
			set { email = (value ?? string.Empty).Trim(); }
		}

		public string Password
		{
			get { return password; }
			set { password = (value ?? string.Empty).Trim(); }
		}
	}
}
