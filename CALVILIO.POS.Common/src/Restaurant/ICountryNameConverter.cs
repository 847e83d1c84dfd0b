/*
 * Converts between country codes and country names, checks whether a code is valid, and lists
 * every known code.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Common.Restaurant;

public interface ICountryNameConverter
{
    string GetName(string countryCode);
    string GetCode(string countryName);
    bool IsValidCode(string countryCode);
    IEnumerable<string> GetAllCountryCodes();
}
