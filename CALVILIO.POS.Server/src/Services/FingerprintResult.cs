/*
 * Holds a fingerprint capture result identified by a Guid, a user id and a date. Its byte payload
 * starts empty and is filled later through SetData.
 */
using System;
using CALVILIO.Common.DBC;


namespace CALVILIO.POS.Server.Services
{
    public class FingerprintResult
    {
        public Guid Id { get; private set; }
        public byte[] Data { get; private set; }
        public int UserId { get; private set; }
        public DateTime Date { get; private set; }

        public FingerprintResult(Guid id, int userId, DateTime date)
        {
            Id = id;
            UserId = userId;
            Date = date;
            // Starts as an empty array, so Data is never null before SetData runs.
            Data = new byte[] {};
        }

        public void SetData(byte[] data)
        {
            // Requires a non-null, non-empty array; an empty capture cannot replace the initial
            // data.
            Check.Require(data != null && data.Length != 0, "La huella debe ser != null");

            Data = data;
        }
    }
}
