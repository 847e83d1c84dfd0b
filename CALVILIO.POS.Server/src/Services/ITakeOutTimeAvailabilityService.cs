/*
 * Exposes one parameterless query that returns a TakeOutTimeAvailability value.
 */
namespace CALVILIO.POS.Server.Services;

public interface ITakeOutTimeAvailabilityService
{
    TakeOutTimeAvailability GetTimeAvailability();
}
