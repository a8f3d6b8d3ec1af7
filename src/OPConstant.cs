/// <summary>
/// The OnePlay server's APIs, each also the last part of its request's URL.
/// </summary>
public class OPConstant {
    public enum API {
        get_Configs,
        get_Events,
        submitPoint,
        get_PlayerRank,
        get_eventRanking,
        get_QA,
        increaseEventViews,
        increasePlays
    }

    public enum TypeRequest {
        GET,
        POST
    }
}
