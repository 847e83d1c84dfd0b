/*
 * Holds the configuration of one kitchen display: its name and type, its layout options, the sale
 * centers, preparation types and preparation orders it serves, and the ticket line statuses it
 * shows as main, secondary and counter filters. Plain options use property setters. The
 * collections are replaced only through the Set methods, and each of these validates its input
 * before clearing and refilling the backing set, so a rejected call leaves the previous contents
 * in place. Counter filter statuses are checked against the main and secondary statuses stored at
 * the time of the call, so SetLineStatuses must run before SetCounterFilterStatuses.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Kitchen.Displays
{
  using POS.Common;
  using System.Linq;
  using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;

  public class KitchenDisplay : LogicalDeletionEntity<KitchenDisplay>
  {
    /// <summary>
    /// These are hash sets, so duplicate entries passed to the Set methods collapse into one. The
    /// properties below hand out these same set objects, so callers see later replacements.
    /// </summary>
    private readonly ISet<SaleCenter> saleCenters;
    private readonly ISet<PreparationType> preparationTypes;
    private readonly ISet<PreparationOrder> preparationOrders;
    private readonly ISet<TicketLineStatus> mainLineStatuses;
    private readonly ISet<TicketLineStatus> secondaryLineStatuses;
    private readonly ISet<TicketLineStatus> counterFilterStatuses;
    private bool markAsServedOnReadyToServe;
    private int rows;
    private KitchenDisplayVisualizationMode visualizationMode;
    private string jsonStyleRules;
    private string name;
    private KitchenDisplayType type;
    private PreparationEntryDirection preparationEntryDirection;
    private string printerName;
    private bool consolidateLinesOnScreen;
    private bool consolidateLinesOnPrint;
    private DisplayPreparationPrintMode printMode;


    /// <summary>
    /// Goes through the main constructor with an empty name, which passes its null check even
    /// though the Name setter rejects empty names.
    /// </summary>
    public KitchenDisplay()
      : this(string.Empty, default(KitchenDisplayType))
    {

    }

    /// <summary>
    /// Only null is rejected here, so empty names are allowed at construction. Layout defaults are
    /// three rows, entries coming in from the right and the classic visualization mode, with
    /// marking as served on ready turned off.
    /// </summary>
    public KitchenDisplay(string name, KitchenDisplayType type)
    {
      DBC.Check.Require(name != null, "El nombre no puede ser nulo");

      this.saleCenters = new HashSet<SaleCenter>();
      this.preparationTypes = new HashSet<PreparationType>();
      this.preparationOrders = new HashSet<PreparationOrder>();
      this.mainLineStatuses = new HashSet<TicketLineStatus>();
      this.secondaryLineStatuses = new HashSet<TicketLineStatus>();
      this.counterFilterStatuses = new HashSet<TicketLineStatus>();
      this.jsonStyleRules = string.Empty;

      this.preparationEntryDirection = PreparationEntryDirection.Right;
      this.rows = 3;
      this.visualizationMode = KitchenDisplayVisualizationMode.Classic;
      this.markAsServedOnReadyToServe = false;

      this.name = name;
      this.type = type;
    }

    #region Implementación - Propiedades

    public virtual string Name
    {
      get
      {
        return this.name;
      }
      set
      {
        // Stricter than the constructor: an empty or null name fails this check and the stored
        // name stays unchanged.
        DBC.Check.Require(!string.IsNullOrEmpty(value), "El nombre del monitor de cocina no puede estar vacío.");
        this.name = value;
      }
    }

    public virtual string PrinterName
    {
      get
      {
        return this.printerName;
      }
      set
      {
        this.printerName = value;
      }
    }

    public virtual KitchenDisplayType Type
    {
      get
      {
        return this.type;
      }
      set
      {
        this.type = value;
      }
    }

    public virtual KitchenDisplayVisualizationMode VisualizationMode
    {
      get
      {
        return this.visualizationMode;
      }
      set
      {
        this.visualizationMode = value;
      }
    }

    public virtual int Rows
    {
      get
      {
        return this.rows;
      }
      set
      {
        this.rows = value;
      }
    }

    public virtual PreparationEntryDirection PreparationEntryDirection
    {
      get
      {
        return this.preparationEntryDirection;
      }
      set
      {
        this.preparationEntryDirection = value;
      }
    }

    public virtual bool EnableStartCookingButton { get; set; }

    public virtual bool EnableFinishCookingButton { get; set; }

    public virtual bool EnableServePreparationButton { get; set; }

    public virtual bool EnablePrintOrderButton { get; set; }

    public virtual int AcceptServedPreparationTimeInMinutes { get; set; }

    public virtual DisplayPreparationPrintMode PrintMode
    {
      get
      {
        return this.printMode;
      }
      set
      {
        this.printMode = value;
      }
    }

    public virtual bool ConsolidateLinesOnScreen
    {
      get
      {
        return this.consolidateLinesOnScreen;
      }
      set
      {
        this.consolidateLinesOnScreen = value;
      }
    }

    public virtual bool ConsolidateLinesOnPrint
    {
      get
      {
        return this.consolidateLinesOnPrint;
      }
      set
      {
        this.consolidateLinesOnPrint = value;
      }
    }

    public virtual bool MarkAsServedOnReadyToServe
    {
      get
      {
        return this.markAsServedOnReadyToServe;
      }
      set
      {
        this.markAsServedOnReadyToServe = value;
      }
    }

    public virtual IEnumerable<SaleCenter> SaleCenters
    {
      get
      {
        return this.saleCenters;
      }
    }

    public virtual IEnumerable<PreparationType> PreparationTypes
    {
      get
      {
        return this.preparationTypes;
      }
    }

    public virtual IEnumerable<PreparationOrder> PreparationOrders
    {
      get
      {
        return this.preparationOrders;
      }
    }

    public virtual IEnumerable<TicketLineStatus> MainLineStatuses
    {
      get
      {
        return this.mainLineStatuses;
      }
    }

    public virtual IEnumerable<TicketLineStatus> SecondaryLineStatuses
    {
      get
      {
        return this.secondaryLineStatuses;
      }
    }

    public virtual IEnumerable<TicketLineStatus> CounterFilterStatuses
    {
      get
      {
        return this.counterFilterStatuses;
      }
    }

    /// <summary>
    /// Read-only here; the only way to change it is SetJsonStyleRules, which stores the text as
    /// given without parsing it.
    /// </summary>
    public virtual string JsonStyleRules
    {
      get
      {
        return this.jsonStyleRules;
      }
    }

    #endregion

    #region Implementación - Métodos

    public virtual void SetSaleCenters(params SaleCenter[] saleCenters)
    {
      // Gathers the workplaces of every valid POS group of every given sale center and allows at
      // most one distinct workplace id, so an empty call or centers without groups pass. For
      // example, centers whose groups belong to workplaces 4 and 7 fail here, before the current
      // set is touched.
      DBC.Check.Require(saleCenters.SelectMany(x => x.ValidPosGroups).GroupBy(x => x.Workplace.Id).Count() <= 1, "No se pueden asociar a un KDS Centros de Venta de diferentes locales");

      // Clearing then adding means each call replaces the whole set rather than extending it;
      // SetPreparationTypes and SetPreparationOrders follow the same pattern.
      this.saleCenters.Clear();
      this.saleCenters.AddAll(saleCenters);
    }
    public virtual void SetPreparationTypes(params PreparationType[] preparationTypes)
    {
      this.preparationTypes.Clear();
      this.preparationTypes.AddAll(preparationTypes);
    }

    public virtual void SetPreparationOrders(params PreparationOrder[] preparationOrders)
    {
      this.preparationOrders.Clear();
      this.preparationOrders.AddAll(preparationOrders);
    }

    public virtual void SetLineStatuses(TicketLineStatus[] mainStatuses, TicketLineStatus[] secondaryStatuses)
    {
      // Line status New is rejected in both lists, checked over the two arrays joined together.
      DBC.Check.Require(mainStatuses.Concat(secondaryStatuses).All(x => x != TicketLineStatus.New), "No puede existir un estado de línea New en los Kds");

      // A status may be main or secondary but not both. Main {A, B} with secondary {B} throws
      // here, and both sets stay as they were because clearing comes only after the checks.
      if (mainStatuses.Intersect(secondaryStatuses).Any())
      {
        throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_REPEATED_PRIMARY_AND_SECONDARY_PREPARATION_STATUSES));
      }

      this.mainLineStatuses.Clear();
      this.mainLineStatuses.AddAll(mainStatuses);

      this.secondaryLineStatuses.Clear();
      this.secondaryLineStatuses.AddAll(secondaryStatuses);
    }

    public virtual void SetCounterFilterStatuses(TicketLineStatus[] counterStatuses)
    {
      // An empty array skips the check and simply clears the filters. Otherwise each status must
      // be among the main or secondary statuses currently stored, so with main {A} and secondary
      // {B}, [B] is accepted and [C] throws.
      if (counterStatuses.Length > 0 && counterStatuses.Any(status => !status.IsIn(mainLineStatuses.Concat(secondaryLineStatuses).ToArray())))
      {
        throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_COUNTER_FILTER_STATUS_NOT_IN_PRIMARY_OR_SECONDARY));
      }

      this.counterFilterStatuses.Clear();
      this.counterFilterStatuses.AddAll(counterStatuses);
    }

    public virtual void SetJsonStyleRules(string jsonStyleRules)
    {
      this.jsonStyleRules = jsonStyleRules;
    }

    public override string ToString()
    {
      return $"Monitor de Cocina/{Id}: {Name}";
    }

    #endregion
  }
}
