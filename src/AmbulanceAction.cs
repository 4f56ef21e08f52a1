/// <summary>
/// Normal state, then purchase request, error and success states for an ambulance.
/// </summary>
[System.Serializable]
public enum AmbulanceAction
{
    Normal,
    PurchaseAmbulance,
    PurchaseError,
    PurchaseSuccess
}
