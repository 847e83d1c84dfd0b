using CALVILIO.POS.Common.Mailing;

namespace CALVILIO.POS.Bus.Mailing.DTOs;

/// <summary>
/// The counts and Deliveries are set independently; nothing here keeps them in step.
/// </summary>
public class EmailingStatsDTO
{
	public EmailingStatsDTO()
	{
		Subject = "";
		// A new stats object reads as Pending, with zero counts and no deliveries.
		State = EmailingState.Unscheduled;
		StartDate = null;
		EndDate = null;
		PendingCount = 0;
		SentCount = 0;
		ErrorCount = 0;
		Deliveries = [];
	}
	/// <summary>
	/// Gets or sets the value of Subject.
	/// </summary>
	public string Subject { get; set; }

	/// <summary>
	/// Gets or sets the value of State.
	/// </summary>
	public EmailingState State { get; set; }

	/// <summary>
	/// Gets or sets the value of StartDate.
	/// </summary>
	public DateTime? StartDate { get; set; }

	/// <summary>
	/// Gets or sets the value of EndDate.
	/// </summary>
	public DateTime? EndDate { get; set; }

	/// <summary>
	/// Gets or sets the value of Deliveries.
	/// </summary>
	public EmailDeliveryDTO[] Deliveries { get; set; }

	/// <summary>
	/// Gets or sets the value of PendingCount.
	/// </summary>
	public int PendingCount { get; set; }

	/// <summary>
	/// Gets or sets the value of SentCount.
	/// </summary>
	public int SentCount { get; set; }

	/// <summary>
	/// Gets or sets the value of ErrorCount.
	/// </summary>
	public int ErrorCount { get; set; }
}
