/*
 * Describes a delivery person by user id, name, image and background colour, with counts of orders
 * in progress and delivered, a balance, and a delivery platform flag.
 */
using CALVILIO.POS.Common;
using System;
using System.Drawing;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class DeliveryPersonDTO
    {
        /// <summary>
        /// Builds the object from stored values and turns the colour text into a Color.
        /// </summary>
        public DeliveryPersonDTO(int userId, string userName, Guid userImageId, string userBackColor,
						int deliveringOrders, int deliveredOrders, decimal balance, bool useDeliveryPlatform)
        {
            UserId = userId;
            UserName = userName;
            DeliveringOrders = deliveringOrders;
            DeliveredOrders = deliveredOrders;
            UserImageId = userImageId;
            // Text that is null or shorter than ten characters gives Color.Empty, and anything
            // else is parsed by ColorTranslator.FromHtml. For example, "#FF0000" has seven
            // characters and so yields Color.Empty without being parsed.
            UserBackColor = (userBackColor == null || userBackColor.Length < 10) ? 
							Color.Empty : ColorTranslator.FromHtml(userBackColor);
            Balance = balance;
            UseDeliveryPlatform = useDeliveryPlatform;
        }

        /// <summary>
        /// The parameterless constructor uses Color.White rather than Color.Empty, so the two
        /// constructors give different colours when none is known.
        /// </summary>
        public DeliveryPersonDTO()
        {
            UserId = 0;
            UserName = "";
            DeliveredOrders = 0;
            DeliveringOrders = 0;
            UserImageId = Guid.Empty;
            UserBackColor = Color.White;
            Balance = 0;
            UseDeliveryPlatform = false;
        }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public int DeliveringOrders { get; set; }

        public int DeliveredOrders { get; set; }

        public Guid UserImageId { get; set; }

        public decimal Balance { get; set; }

        public Color UserBackColor { get; set; }

        public bool UseDeliveryPlatform { get; set; }
    }
}
