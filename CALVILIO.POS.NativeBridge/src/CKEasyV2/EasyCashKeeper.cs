namespace CKEasyV2 {
    
    
    /// <summary>
    /// The CashKeeper component's interface, from its type library (the enums beside it come from
    /// the same library). The component itself is created by its CLSID, which only a Windows
    /// machine with the CashKeeper software installed has registered.
    /// </summary>
    public interface EasyCashKeeper {
        
        string IP { get; set; }
        
        int ErrorCode { get; }
        
        string ErrorDescription { get; }
        
        bool Connect();
        
        void Disconnect();
        
        bool Charge(int amount, ref int incomingAmount, ref int outgoingAmount);
        
        bool Pay(int amount, ref int outgoingAmount);
        
        bool GetAmounts(ref string denominations, ref string currencies, ref int maxAmountToGive);
        
        bool GetLevels(CKL_Levels level, ref string denominations, ref string levelValues);
        
        bool Change(ref int incomingAmount, ref int outgoingAmount);
        
        bool AddChange(ref int incomingAmount);
        
        bool Configuration();
        
        bool CashBoxControl(CBC_Modes mode, ref int cashBoxAmount, ref int changeInAmount, ref int changeOutAmount);
    }
}
