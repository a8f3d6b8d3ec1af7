using System.Collections;
using UnityEngine;

public class OPServerRequest {
    public delegate void EventCallback(System.Object data);
    string url;

    OPConstant.API apiName;

    /// <summary>
    /// Starts false; this class changes it only through the IsComplete setter.
    /// </summary>
    bool isComplete;

    OPINetworkHandler handler;
    OPConstant.TypeRequest type;
    /// <summary>
    /// Starts empty; nothing in this class adds entries, and it is only exposed through Inputs.
    /// </summary>
    Hashtable inputs;

    public OPServerRequest(OPConstant.API api, OPConstant.TypeRequest typeRequest, OPINetworkHandler handler) {
        isComplete = false;
        this.apiName = api;
        this.url = "https://api.example/api/oneplay";
        this.type = typeRequest;
        this.handler = handler;
        this.inputs = new Hashtable();
        // Subscribing in the constructor wires the request to its handler from the start; only the
        // events selected by apiName are connected.
        RegisterHandler();
    }

    public string Url {
        get { return this.url; }
        set { this.url = value; }
    }
    public OPConstant.API ApiName {
        get { return apiName; }
    }

    public bool IsComplete {
        get { return isComplete; }
        set { this.isComplete = value; }
    }

    public OPConstant.TypeRequest Type {
        get { return this.type; }
    }

    public OPINetworkHandler Handler {
        get { return this.handler; }
    }

    public Hashtable Inputs {
        get { return inputs; }
    }

    /// <summary>
    /// OnTimeOut is subscribed for every API, then only the complete and error pair that matches
    /// apiName; an API value outside these six cases gets the timeout event alone.
    /// </summary>
    public void RegisterHandler() {
        OnTimeOut += handler.OnTimeOut;
        switch (apiName) {
            case OPConstant.API.get_Configs:
                OnGetConfigsComplete += this.handler.OnConfigsComplete;
                OnGetConfigsError += this.handler.OnGetConfigsError;
                break;
            case OPConstant.API.get_Events:
                OnGetEventsComplete += this.handler.OnGetEventsComplete;
                OnGetEventsError += handler.OnGetEventsError;
                break;
            case OPConstant.API.submitPoint:
                OnSubmitPointComplete += handler.OnSubmitPointComplete;
                OnSubmitPointError += handler.OnSubmitPointError;
                break;
            case OPConstant.API.get_PlayerRank:
                OnGetPlayerRankComplete += handler.OnGetPlayerRankComplete;
                OnGetPlayerRankError += handler.OnGetPlayerRankError;
                break;
            case OPConstant.API.get_eventRanking:
                OnGetEventRankingComplete += handler.OnGetEventRankingComplete;
                OnGetEventRankingError += handler.OnGetEventRankingError;
                break;
            case OPConstant.API.get_QA:
                OnGetQAComplete += handler.OnGetQAComplete;
                OnGetQAError += handler.OnGetQAError;
                break;
        }
    }

    /// <summary>
    /// Mirrors RegisterHandler case by case, so the same pair is removed; the handler field must
    /// still refer to the same object for the removals to match.
    /// </summary>
    public void UnRegisterHandler() {
        OnTimeOut -= handler.OnTimeOut;
        switch (apiName) {
            case OPConstant.API.get_Configs:
                OnGetConfigsComplete -= this.handler.OnConfigsComplete;
                OnGetConfigsError -= this.handler.OnGetConfigsError;
                break;
            case OPConstant.API.get_Events:
                OnGetEventsComplete -= this.handler.OnGetEventsComplete;
                OnGetEventsError -= this.handler.OnGetEventsError;
                break;
            case OPConstant.API.submitPoint:
                OnSubmitPointComplete -= handler.OnSubmitPointComplete;
                OnSubmitPointError -= handler.OnSubmitPointError;
                break;
            case OPConstant.API.get_PlayerRank:
                OnGetPlayerRankComplete -= handler.OnGetPlayerRankComplete;
                OnGetPlayerRankError -= handler.OnGetPlayerRankError;
                break;
            case OPConstant.API.get_eventRanking:
                OnGetEventRankingComplete -= handler.OnGetEventRankingComplete;
                OnGetEventRankingError -= handler.OnGetEventRankingError;
                break;
            case OPConstant.API.get_QA:
                OnGetQAComplete -= handler.OnGetQAComplete;
                OnGetQAError -= handler.OnGetQAError;
                break;
        }
    }

    /// <summary>
    /// Only the pair registered for this request's API has a subscriber, so the caller must use the
    /// Handle method that matches ApiName; raising an event with no subscriber throws a
    /// NullReferenceException.
    /// </summary>
    private event EventCallback OnGetConfigsComplete;
    private event EventCallback OnGetConfigsError;

    private event EventCallback OnGetEventsComplete;
    private event EventCallback OnGetEventsError;

    private event EventCallback OnSubmitPointComplete;
    private event EventCallback OnSubmitPointError;

    private event EventCallback OnGetPlayerRankComplete;
    private event EventCallback OnGetPlayerRankError;

    private event EventCallback OnGetEventRankingComplete;
    private event EventCallback OnGetEventRankingError;

    private event EventCallback OnGetQAComplete;
    private event EventCallback OnGetQAError;

    private event EventCallback OnTimeOut;

    /// <summary>
    /// Raises the timeout event before unregistering, so the handler still receives it.
    /// </summary>
    public void HandleTimeOut (WWW www) {
        OnTimeOut(www);
        UnRegisterHandler();
    }

    public void HandleGetConfigsResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnGetConfigsError(www);
            Debug.Log(www.error);
        }
        else {
            OnGetConfigsComplete(www);
        }
        // Unregistering after dispatch means a second call for this request finds no subscriber.
        UnRegisterHandler();
    }

    public void HandleGetEventsResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnGetEventsError(www);
            Debug.Log(www.error);
        }
        else {
            OnGetEventsComplete(www);
        }

        // Same pattern as the configs handler: dispatch once, then detach the handler whichever
        // branch ran.
        UnRegisterHandler();
    }

    public void HandleSubmitPointResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnSubmitPointError(www);
            Debug.Log(www.error);
        }
        else {
            OnSubmitPointComplete(www);
        }

        UnRegisterHandler();
    }

    public void HandleGetPlayerRankResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnGetPlayerRankError(www);
            Debug.Log(www.error);
        }
        else {
            OnGetPlayerRankComplete(www);
        }

        UnRegisterHandler();
    }

    public void HandleGetEventRankingResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnGetEventRankingError(www);
            Debug.Log(www.error);
        }
        else {
            OnGetEventRankingComplete(www);
        }

        UnRegisterHandler();
    }

    public void HandleGetQAResponse(WWW www) {
        if (!string.IsNullOrEmpty(www.error)) {
            OnGetQAError(www);
            Debug.Log(www.error);
        }
        else {
            OnGetQAComplete(www);
        }

        // Detaching here also removes the timeout subscription, so a later timeout for this
        // request reaches no handler.
        UnRegisterHandler();
    }
}
