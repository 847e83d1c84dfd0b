#pragma warning disable 1591

namespace CKEasyV2 {
    
    
    [System.Runtime.InteropServices.Guid("00A4992A-F33E-4DED-AD2A-EE27E10AD095")]
    [System.Runtime.InteropServices.TypeIdentifier("dfa2b5c0-712f-401c-b08c-cf41c4c365fa", "CKEasyV2.CBC_Modes")]
    public enum CBC_Modes {
        
        CBC_Normal,
        
        CBC_Disable_Config,
        
        CBC_Disable_Actions = 4,
        
        CBC_Blind = 7,
        
        CBC_Blind_By_Value = 15,
    }
    
    [System.Runtime.InteropServices.Guid("2A747ECA-A9F0-466A-B3BD-AE2259CD2689")]
    [System.Runtime.InteropServices.TypeIdentifier("dfa2b5c0-712f-401c-b08c-cf41c4c365fa", "CKEasyV2.CKL_Levels")]
    public enum CKL_Levels {
        
        CKL_Initial,
        
        CKL_Max,
        
        CKL_Current,
        
        CKL_CashBox,
        
        CKL_LevelStatus,
    }
}

[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.glory.co.jp/bruebox.wsdl", ConfigurationName="BrueBoxPortType")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
public interface BrueBoxPortType
{
    [System.ServiceModel.OperationContractAttribute(Action="OccupyOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    OccupyOperationResponse OccupyOperation(OccupyOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="OccupyOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<OccupyOperationResponse> OccupyOperationAsync(OccupyOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ReleaseOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ReleaseOperationResponse ReleaseOperation(ReleaseOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ReleaseOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ReleaseOperationResponse> ReleaseOperationAsync(ReleaseOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="GetStatus", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    GetStatusResponse GetStatus(GetStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="GetStatus", ReplyAction="*")]
    System.Threading.Tasks.Task<GetStatusResponse> GetStatusAsync(GetStatusRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="OpenOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    OpenOperationResponse OpenOperation(OpenOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="OpenOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<OpenOperationResponse> OpenOperationAsync(OpenOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CloseOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CloseOperationResponse CloseOperation(CloseOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CloseOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CloseOperationResponse> CloseOperationAsync(CloseOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ChangeOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ChangeOperationResponse ChangeOperation(ChangeOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ChangeOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ChangeOperationResponse> ChangeOperationAsync(ChangeOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ChangeCancelOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ChangeCancelOperationResponse ChangeCancelOperation(ChangeCancelOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ChangeCancelOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ChangeCancelOperationResponse> ChangeCancelOperationAsync(ChangeCancelOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="StartCashinOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    StartCashinOperationResponse StartCashinOperation(StartCashinOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="StartCashinOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<StartCashinOperationResponse> StartCashinOperationAsync(StartCashinOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EndCashinOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EndCashinOperationResponse EndCashinOperation(EndCashinOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EndCashinOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EndCashinOperationResponse> EndCashinOperationAsync(EndCashinOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CashinCancelOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CashinCancelOperationResponse CashinCancelOperation(CashinCancelOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CashinCancelOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CashinCancelOperationResponse> CashinCancelOperationAsync(CashinCancelOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CashoutOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CashoutOperationResponse CashoutOperation(CashoutOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CashoutOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CashoutOperationResponse> CashoutOperationAsync(CashoutOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="InventoryOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    InventoryOperationResponse InventoryOperation(InventoryOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="InventoryOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<InventoryOperationResponse> InventoryOperationAsync(InventoryOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ResetOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ResetOperationResponse ResetOperation(ResetOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ResetOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ResetOperationResponse> ResetOperationAsync(ResetOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CollectOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CollectOperationResponse CollectOperation(CollectOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CollectOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CollectOperationResponse> CollectOperationAsync(CollectOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CounterClearOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CounterClearOperationResponse CounterClearOperation(CounterClearOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CounterClearOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CounterClearOperationResponse> CounterClearOperationAsync(CounterClearOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="RegisterEventOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    RegisterEventOperationResponse RegisterEventOperation(RegisterEventOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="RegisterEventOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<RegisterEventOperationResponse> RegisterEventOperationAsync(RegisterEventOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="UnRegisterEventOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    UnRegisterEventOperationResponse UnRegisterEventOperation(UnRegisterEventOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="UnRegisterEventOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<UnRegisterEventOperationResponse> UnRegisterEventOperationAsync(UnRegisterEventOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EventNotificationStatusOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EventNotificationStatusOperationResponse EventNotificationStatusOperation(EventNotificationStatusOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EventNotificationStatusOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EventNotificationStatusOperationResponse> EventNotificationStatusOperationAsync(EventNotificationStatusOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="LoginUserOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    LoginUserOperationResponse LoginUserOperation(LoginUserOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="LoginUserOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<LoginUserOperationResponse> LoginUserOperationAsync(LoginUserOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="LogoutUserOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    LogoutUserOperationResponse LogoutUserOperation(LogioutUserOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="LogoutUserOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<LogoutUserOperationResponse> LogoutUserOperationAsync(LogioutUserOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="RomVersionOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    RomVersionOperationResponse RomVersionOperation(RomVersionOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="RomVersionOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<RomVersionOperationResponse> RomVersionOperationAsync(RomVersionOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="StartDownloadOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    StartDownloadOperationResponse StartDownloadOperation(StartDownloadOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="StartDownloadOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<StartDownloadOperationResponse> StartDownloadOperationAsync(StartDownloadOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="StartLogreadOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    StartLogreadOperationResponse StartLogreadOperation(StartLogreadOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="StartLogreadOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<StartLogreadOperationResponse> StartLogreadOperationAsync(StartLogreadOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="UpdateManualDepositTotalOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    UpdateManualDepositTotalOperationResponse UpdateManualDepositTotalOperation(UpdateManualDepositTotalOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="UpdateManualDepositTotalOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<UpdateManualDepositTotalOperationResponse> UpdateManualDepositTotalOperationAsync(UpdateManualDepositTotalOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="RefreshSalesTotalOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    RefreshSalesTotalOperationResponse RefreshSalesTotalOperation(RefreshSalesTotalOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="RefreshSalesTotalOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<RefreshSalesTotalOperationResponse> RefreshSalesTotalOperationAsync(RefreshSalesTotalOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ReturnCashOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ReturnCashResponse ReturnCashOperation(ReturnCashRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ReturnCashOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ReturnCashResponse> ReturnCashOperationAsync(ReturnCashRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EnableDenomOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EnableDenomResponse EnableDenomOperation(EnableDenomRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EnableDenomOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EnableDenomResponse> EnableDenomOperationAsync(EnableDenomRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="DisableDenomOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    DisableDenomResponse DisableDenomOperation(DisableDenomRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="DisableDenomOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<DisableDenomResponse> DisableDenomOperationAsync(DisableDenomRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="PowerControlOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    PowerControlResponse PowerControlOperation(PowerControlRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="PowerControlOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<PowerControlResponse> PowerControlOperationAsync(PowerControlRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="AdjustTimeOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    AdjustTimeResponse AdjustTimeOperation(AdjustTimeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="AdjustTimeOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<AdjustTimeResponse> AdjustTimeOperationAsync(AdjustTimeRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="StartReplenishmentFromEntranceOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    StartReplenishmentFromEntranceOperationResponse StartReplenishmentFromEntranceOperation(StartReplenishmentFromEntranceOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="StartReplenishmentFromEntranceOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<StartReplenishmentFromEntranceOperationResponse> StartReplenishmentFromEntranceOperationAsync(StartReplenishmentFromEntranceOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EndReplenishmentFromEntranceOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EndReplenishmentFromEntranceOperationResponse EndReplenishmentFromEntranceOperation(EndReplenishmentFromEntranceOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EndReplenishmentFromEntranceOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EndReplenishmentFromEntranceOperationResponse> EndReplenishmentFromEntranceOperationAsync(EndReplenishmentFromEntranceOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="ReplenishmentFromEntranceCancelOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    ReplenishmentFromEntranceCancelOperationResponse ReplenishmentFromEntranceCancelOperation(ReplenishmentFromEntranceCancelOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="ReplenishmentFromEntranceCancelOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<ReplenishmentFromEntranceCancelOperationResponse> ReplenishmentFromEntranceCancelOperationAsync(ReplenishmentFromEntranceCancelOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="StartReplenishmentFromCassetteOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    StartReplenishmentFromCassetteOperationResponse StartReplenishmentFromCassetteOperation(StartReplenishmentFromCassetteOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="StartReplenishmentFromCassetteOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<StartReplenishmentFromCassetteOperationResponse> StartReplenishmentFromCassetteOperationAsync(StartReplenishmentFromCassetteOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EndReplenishmentFromCassetteOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EndReplenishmentFromCassetteOperationResponse EndReplenishmentFromCassetteOperation(EndReplenishmentFromCassetteOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EndReplenishmentFromCassetteOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EndReplenishmentFromCassetteOperationResponse> EndReplenishmentFromCassetteOperationAsync(EndReplenishmentFromCassetteOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="LockUnitOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    LockUnitOperationResponse LockUnitOperation(LockUnitOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="LockUnitOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<LockUnitOperationResponse> LockUnitOperationAsync(LockUnitOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="UnLockUnitOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    UnLockUnitOperationResponse UnLockUnitOperation(UnLockUnitOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="UnLockUnitOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<UnLockUnitOperationResponse> UnLockUnitOperationAsync(UnLockUnitOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="OpenExitCoverOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    OpenExitCoverOperationResponse OpenExitCoverOperation(OpenExitCoverOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="OpenExitCoverOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<OpenExitCoverOperationResponse> OpenExitCoverOperationAsync(OpenExitCoverOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="CloseExitCoverOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    CloseExitCoverOperationResponse CloseExitCoverOperation(CloseExitCoverOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="CloseExitCoverOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<CloseExitCoverOperationResponse> CloseExitCoverOperationAsync(CloseExitCoverOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="EventOfflineRecoveryOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    EventOfflineRecoveryOperationResponse EventOfflineRecoveryOperation(EventOfflineRecoveryOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="EventOfflineRecoveryOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<EventOfflineRecoveryOperationResponse> EventOfflineRecoveryOperationAsync(EventOfflineRecoveryOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="SetExchangeRateOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    SetExchangeRateOperationResponse SetExchangeRateOperation(SetExchangeRateOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="SetExchangeRateOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<SetExchangeRateOperationResponse> SetExchangeRateOperationAsync(SetExchangeRateOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="UpdateSettingFileOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    UpdateSettingFileOperationResponse UpdateSettingFileOperation(UpdateSettingFileOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="UpdateSettingFileOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<UpdateSettingFileOperationResponse> UpdateSettingFileOperationAsync(UpdateSettingFileOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="SetRestrictionOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    SetRestrictionOperationResponse SetRestrictionOperation(SetRestrictionOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="SetRestrictionOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<SetRestrictionOperationResponse> SetRestrictionOperationAsync(SetRestrictionOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="GetLastResponseOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    GetLastResponseOperationResponse GetLastResponseOperation(GetLastResponseOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="GetLastResponseOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<GetLastResponseOperationResponse> GetLastResponseOperationAsync(GetLastResponseOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="RASSpecialAPIOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    RASSpecialAPIOperationResponse RASSpecialAPIOperation(RASSpecialAPIOperationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="RASSpecialAPIOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<RASSpecialAPIOperationResponse> RASSpecialAPIOperationAsync(RASSpecialAPIOperationRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="UpdateDeviceCassetteSettingOperation", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    UpdateDeviceCassetteSettingResponse UpdateDeviceCassetteSettingOperation(UpdateDeviceCassetteSettingRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="UpdateDeviceCassetteSettingOperation", ReplyAction="*")]
    System.Threading.Tasks.Task<UpdateDeviceCassetteSettingResponse> UpdateDeviceCassetteSettingOperationAsync(UpdateDeviceCassetteSettingRequest request);
}

#pragma warning restore 1591
