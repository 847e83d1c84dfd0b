/*
 * Handles a "Coupon_Updated" message whose Coupon table must hold exactly one row. It replaces the
 * stored coupon by deleting rows with the same Code and then inserting the incoming row, so an
 * update is carried out as a delete followed by an insert.
 */
using System.Data;

using Microsoft.Data.SqlClient;

using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class CouponUpdatedProcessor : UploadMessageProcessor
{
    public CouponUpdatedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
    {
    }

    public override bool CanProcess(string type)
    {
        return type == "Coupon_Updated";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        // Single throws when the Coupon table has zero rows or more than one, which stops the
        // message before anything is deleted.
        var couponRow = data.GetRows("Coupon").Single();
        DeletePreviousCoupon(dbWriter, couponRow);
        // Runs after the delete, so the inserted row does not sit beside an older coupon with the
        // same Code.
        InsertNewCoupon(dbWriter, data, couponRow);
    }

    private static void DeletePreviousCoupon(IDBWriter dbWriter, DataRow couponRow)
    {
        using var command = new SqlCommand("delete from Coupon where Code = @code");

        command.Parameters.Add("@code", SqlDbType.NVarChar, 50);

        _ = dbWriter.ExecuteNonQuery(command, couponRow);
        command.Parameters.AddWithValue("code", couponRow["code"]);
    }

    private static void InsertNewCoupon(IDBWriter dbWriter, DataSet data, DataRow couponRow)
    {
        new SqlOperations(data.Tables["Coupon"]!).Insert(dbWriter, couponRow);
    }
}
