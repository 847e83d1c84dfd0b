/*
 * Serialized as CustomerType; DeletionDate can be absent, present but null, or a date.
 */
using System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	[SerializeAs("CustomerType")]
	public class CustomerTypeModel
	{
		public int Id { get; set; }
		public string Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
	}
}
