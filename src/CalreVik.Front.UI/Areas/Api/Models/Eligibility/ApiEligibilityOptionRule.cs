/*
 * Builds the API view of an eligibility option rule from its entity: the option id, the workflow
 * state, each condition converted in turn, and the approval and refusal behaviours, with the
 * language passed to the parts that take localized text.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.Front.UI.Areas.Api.Models.Eligibility;

public class ApiEligibilityOptionRule 
{
    public long EligibilityOptionId { get; set; } = 0;

    public ApiWorkflowStateModel WorkflowState { get; set; } = new();
    public List<ApiEligibilityOptionRuleCondition> Conditions { get; set; } = new();
    public ApiEligibilityOptionRuleApprovalBehavior ApprovalBehavior { get; set; } = new();
    public ApiEligibilityOptionRuleRefusalBehavior RefusalBehavior { get; set; } = new();

    public void Load(EligibilityOptionRule optionRule, ILanguage language)
    {
        // The rule's option must have an Id; a null Id throws here before anything else is filled.
        EligibilityOptionId = optionRule.EligibilityOption.Id!.Value;
        WorkflowState.Load(optionRule.State);

        // Conditions are appended to the existing list, so calling Load twice on one object
        // repeats them.
        foreach (var optionCondition in optionRule.Conditions)
        {
            var apiEligibilityOptionRuleCondition = new ApiEligibilityOptionRuleCondition();
            apiEligibilityOptionRuleCondition.Load(optionCondition, language);
            Conditions.Add(apiEligibilityOptionRuleCondition);
        }

        ApprovalBehavior.Load(optionRule.ApprovalBehavior, language);
        RefusalBehavior.Load(optionRule.RefusalBehavior, language);
    }

}
