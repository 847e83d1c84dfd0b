/*
 * Holds a loyalty member ID, the rewards attached to it and the printer text stored by Submitted.
 * Clone builds an independent copy by cloning each reward through Reward.Clone and carrying the
 * printer text over.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Loyalty {
	public class LoyaltyInfo : Entity<LoyaltyInfo> {
		#region constructors
		public LoyaltyInfo() {}

		/// <summary>
		/// Requires a non-empty member ID and a non-null array. The rewards are copied into a hash
		/// set, so duplicates under Reward equality collapse into one entry.
		/// </summary>
		public LoyaltyInfo(string memberId, Reward[] rewards) {
			Check.Require(!string.IsNullOrEmpty(memberId), "El ID de miembro no puede ser nulo o vacío.");
			Check.Require(rewards != null, "Las recompensas no pueden ser nulas");

			this.memberId = memberId;
			this.rewards = new HashSet<Reward>(rewards);
		}
		#endregion

		#region properties
		public virtual string MemberId {
			get { return memberId; }
		}
		public virtual IEnumerable<Reward> Rewards {
			get { return rewards; }
		}
		public virtual string PrinterText {
			get { return printerText; }
		}
		#endregion

		#region declarations
		public virtual void Submitted(string printerText) {
			// A null argument is stored as empty, so PrinterText is never null after this call;
			// before the first call it is null.
			this.printerText = printerText ?? string.Empty;
		}

		public virtual LoyaltyInfo Clone() {
			// The object initializer can set the private printerText field because it runs inside
			// this class.
			return new LoyaltyInfo(memberId, rewards.Select(x => x.Clone()).ToArray()) {printerText = printerText};
		}
		#endregion

		public override string ToString() {
			return string.Format("Fidelización/{0}: {1}", Id, memberId);
		}

		#region fields
		private readonly string memberId;
		private readonly ISet<Reward> rewards;
		private string printerText;
		#endregion
	}
}
