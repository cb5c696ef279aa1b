/*
 * UpdateTime has no explicit value, so it takes 4, following UpdateUser = 3.
 */
namespace CalreVik.BLL.Services.Export.Mappers.Enums;

public enum SpecificColumnEnum
{
    WorkflowState = 0,
    
    CreationUser = 1,
    
    CreationTime = 2,
    
    UpdateUser = 3,
    
    UpdateTime
}
