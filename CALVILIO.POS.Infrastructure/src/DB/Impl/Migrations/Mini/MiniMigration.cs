/*
 * Abstract Migration subtype that adds no members of its own.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public abstract class MiniMigration : Migration
	{

	}
}
