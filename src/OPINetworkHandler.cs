/// <summary>
/// Receives the replies of OnePlay requests; each gets the request's WWW.
/// </summary>
public interface OPINetworkHandler {
    void OnConfigsComplete(object data);
    void OnGetConfigsError(object data);
    void OnGetEventsComplete(object data);
    void OnGetEventsError(object data);
    void OnSubmitPointComplete(object data);
    void OnSubmitPointError(object data);
    void OnGetPlayerRankComplete(object data);
    void OnGetPlayerRankError(object data);
    void OnGetEventRankingComplete(object data);
    void OnGetEventRankingError(object data);
    void OnGetQAComplete(object data);
    void OnGetQAError(object data);
    void OnTimeOut(object data);
}
