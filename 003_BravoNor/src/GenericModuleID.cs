/*
 * Module identifiers with implicit values that follow declaration order, starting at zero.
 */
namespace BravoNor
{
    public enum GenericModuleID
    {
        ERM_system_notifications,
        ERM_company_communications,  
        ERM_personal_documents,
        HRW_WorkFlow,
        HRW_timecard,
        HRW_totalizers,
        HRW_anomalies,
        HRW_requests,
        HM3_MensaWeb, 
        HM3_reservation, 
        HM3_counters,
        HUT_personal_shifts,
        HUT_workgroup_shifts,
        HUT_change_shift, 
        HUT_personal_requests, 
        HUT_incoming_requests,
        GTL_transaction,        
        HCF_pickup,        
        /// <summary>
        /// A member inserted above this point shifts the numeric value of every later member by
        /// one.
        /// </summary>
        VELTALIX_card_services
    }
}
