/*
 * Groups digital menu settings for several workplaces under one generated group id, a validated
 * name and a base digital menu id. The group id is fixed at construction, and the per-workplace
 * settings live in a private set that is replaced whole and exposed only as a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Domain.Restaurant;

public class SmartMenuWorkplaceGroupSettings : Entity<SmartMenuWorkplaceGroupSettings>
{
    /// <summary>
    /// A single static generator shared by all CreateGlobalId calls.
    /// </summary>
    private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

    private readonly string groupId;
    private string name;
    private string baseDigitalMenuId;
    private readonly ISet<DigitalMenuByWorkplaceSettings> digitalMenuByWorkplaceSettings;

    public static string CreateGlobalId()
    {
        const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";

        // Builds 8 characters, each picked by an index from random.Next over the 36-character
        // alphabet, so there are at most 36^8 (about 2.8 trillion) distinct ids; nothing here
        // checks them for uniqueness.
        return new string(Enumerable.Repeat(0, 8).Select(x => random.Next(0, chars.Length)).Select(x => chars[x]).ToArray());
    }

    public SmartMenuWorkplaceGroupSettings()
    {
        digitalMenuByWorkplaceSettings = new HashSet<DigitalMenuByWorkplaceSettings>();
        // Every instance, including the parameterless one, gets a fresh group id that has no
        // setter; the parameterless form leaves name and baseDigitalMenuId null.
        groupId = CreateGlobalId();
    }

    public SmartMenuWorkplaceGroupSettings(string name)
        : this()
    {
        Check.Require(!String.IsNullOrEmpty(name), "El nombre no puede ser vacío o nulo");
        this.name = name;
        // Starts empty even though the BaseDigitalMenuId setter rejects empty values, so an empty
        // id can only come from this constructor.
        baseDigitalMenuId = String.Empty;
    }

    public void SetWorkplaceSettings(IEnumerable<DigitalMenuByWorkplaceSettings> settings)
    {
        // Clearing before adding replaces the previous contents, and the HashSet drops duplicates
        // by the element's equality. Passing back the DigitalMenuByWorkplaceSettings result is
        // fine because that is a separate array.
        digitalMenuByWorkplaceSettings.Clear();
        digitalMenuByWorkplaceSettings.AddAll(settings);
    }

    public string BaseDigitalMenuId
    {
        get { return baseDigitalMenuId; }
        set
        {
            Check.Require(!String.IsNullOrEmpty(value), "El id de la carta digital no puede ser vacío.");
            baseDigitalMenuId = value;
        }
    }

    public string GroupId => groupId;

    public string Name
    {
        get { return name; }
        set
        {
            Check.Require(!String.IsNullOrEmpty(value), "El nombre de la configuración multilocal no puede ser vacío.");
            name = value;
        }
    }

    /// <summary>
    /// Returns an array copy, so callers cannot change the internal set through it.
    /// </summary>
    public IEnumerable<DigitalMenuByWorkplaceSettings> DigitalMenuByWorkplaceSettings => 
        digitalMenuByWorkplaceSettings.ToArray();

    public override string ToString()
    {
        // Shows the group id and base digital menu id, not the name.
        return $"Configuración multilocal/{groupId}: {baseDigitalMenuId}";
    }
}
