/*
 * Rounds tip amounts to two decimal places, first Pos.TipsPendingToExtract and then
 * DocumentPayment.TipAmount. For a card payment, the tip is recomputed where possible from the
 * euro amount printed on the receipt inside the transaction's Adyen XML, minus the paid amount.
 * The Amount stored in that XML is then rewritten to match. Any tip that still has more than two
 * decimals is rounded directly.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    /// <summary>
    /// Redondea las cantidades de propinas a 2 decimales.
    /// </summary>
    public class Migration_852_0_0 : Migration
    {
        /// <summary>
        /// Determina si esta migration ha sido ejecutada.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Always reports not applied, so Up may run again; the statements below only change
            // values that still carry more than two decimals.
            return false;
        }

        /// <summary>
        /// Aplica la migration.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            FixTipsWithThreeDecimalPlaces(db);
        }

        /// <summary>
        /// Arregla las propinas para dejarlas como mucho con 2 decimales
        /// </summary>
        private void FixTipsWithThreeDecimalPlaces(IDBContext db)
        {
            // Pos tips need no lookup, and ROUND(x, 2) leaves values that already have two
            // decimals unchanged.
            db.ExecuteNonQuery(@"UPDATE Pos SET TipsPendingToExtract = ROUND(TipsPendingToExtract, 2)");
            // The batch caches one row per card transaction in a keyed table variable so the XML
            // is parsed only once. Each receipt item whose Text contains € is normalised by
            // dropping €, dots and spaces and turning the comma into a decimal point, so '€
            // 1.234,56' becomes 1234.56. TRY_CAST yields NULL for other formats. ROW_NUMBER keeps
            // the largest parsed value per transaction, since NULLs sort last, so the primary key
            // sees no duplicates. The tip becomes parsed minus paid (12.50 − 10.00 = 2.50), and
            // the XML Amount text is replaced by parsed × 100 as an integer (1250).
            db.ExecuteNonQuery(@"
-- Cacheo los cálculos porque parsear el xml cuesta un rato
DECLARE @InvalidTips TABLE (
    CardTransactionId INT PRIMARY KEY,
    PaidAmount DECIMAL(18,3),
    OriginalTip DECIMAL(18,3),
    TextAmount NVARCHAR(200),
    ParsedTextAmount DECIMAL(18,3)
);

-- Buscamos propinas con demasiados decimales y tratamos de extraer la etiqueta de importe para poder parsearla, teniendo
-- en cuenta que es de la forma € X.XXX,XX (o al menos así suele ser en instalaciones en España). En el peor de los casos,
-- si el formato es otro, se acabará usando el plan B (más inexacto) de redondear directamente el TipAmount
INSERT INTO @InvalidTips (CardTransactionId, PaidAmount, OriginalTip, TextAmount, ParsedTextAmount)
SELECT Id, PaidAmount, TipAmount, TextAmount, ParsedTextAmount
FROM (
SELECT *, ROW_NUMBER() OVER (PARTITION BY Id ORDER BY ParsedTextAmount DESC) AS Rn
FROM (
SELECT 
    ct.Id,
    dp.PaidAmount,
    dp.TipAmount,
    ri.Item.value('(Text)[1]', 'nvarchar(200)') AS TextAmount,
    TRY_CAST(
		REPLACE(
			REPLACE(
				REPLACE(
					REPLACE(
						ri.Item.value('(Text)[1]', 'nvarchar(200)'), 
						'€', ''), 
					'.', ''),
				',', '.'), 
			' ', '')
        AS DECIMAL(18,3)
    ) AS ParsedTextAmount
FROM DocumentPayment dp
JOIN CardTransaction ct 
    ON dp.CardTransactionId = ct.Id
CROSS APPLY (SELECT CAST(ct.XmlDetails AS XML) AS Xml) x
CROSS APPLY x.Xml.nodes('/AdyenTransactionData/ReceiptItems/PaymentReceiptItem') AS ri(Item)
WHERE 
    dp.TipAmount <> ROUND(dp.TipAmount, 2)
    AND ri.Item.value('(Text)[1]', 'nvarchar(200)') LIKE N'%€%'
) c
) r
WHERE r.Rn = 1;


-- Actualizamos el TipAmount de DocumentPayment
UPDATE dp
SET dp.TipAmount = i.ParsedTextAmount - i.PaidAmount
FROM DocumentPayment dp
JOIN @InvalidTips i 
    ON dp.CardTransactionId = i.CardTransactionId
WHERE i.ParsedTextAmount IS NOT NULL;

-- Sincronizamos el XML para los casos en que el Amount que habíamos guardado nosotros y el de Adyen no eran iguales
UPDATE ct
SET ct.XmlDetails = REPLACE(
        ct.XmlDetails,
        '<Amount>' + CAST(x.Xml.value('(/AdyenTransactionData/Amount)[1]', 'nvarchar(50)') AS NVARCHAR(50)) + '</Amount>',
        '<Amount>' + CAST(CAST(i.ParsedTextAmount * 100 AS INT) AS NVARCHAR(50)) + '</Amount>'
    )
FROM CardTransaction ct
JOIN @InvalidTips i 
  ON ct.Id = i.CardTransactionId
CROSS APPLY (SELECT CAST(ct.XmlDetails AS XML) AS Xml) x
WHERE i.ParsedTextAmount IS NOT NULL;

-- Si todavía quedan propinas sin arreglar, las arreglo por la fuerza con un round
update DocumentPayment set TipAmount = round(TipAmount, 2) where TipAmount <> Round(TipAmount, 2);
");
        }
    }
}
