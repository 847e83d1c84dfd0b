/*
 * Declares one operation that reconciles an existing Style with edited style data under a given
 * key.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Services;

public interface IStyleService
{
    void Synchronize(string key, StyleForEditionDTO newStyle, Style existingStyle);
}
