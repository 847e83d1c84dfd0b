/*
 * Describes a document series by name, document type and last number, defaulting to zero and
 * BasicInvoice.
 */
using CALVILIO.POS.Common.Documents;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class SerieDTO
{
    public SerieDTO()
    {
        LastNumber = 0;
        Name = "";
        Type = DocumentType.BasicInvoice;
    }

    public int LastNumber { get; set; }
    public string Name { get; set; }
    public DocumentType Type { get; set; }
}
