/*
 * Maps a domain Style and its key to a style edition DTO.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public interface IStyleMapper
	{
		StyleForEditionDTO Map(string key, Style style);
	}
}
