/*
 * Extension method that turns a persisted ProcessingFollowup into the API's
 * ConnectivityStatusResponse, copying id and name and converting the status, returning null for a
 * null input.
 */
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Core.Persistence.Models;

namespace CalreVik.Connectivity.Api.Mapper
{
    public static class ModelToDtoMapper
    {
        public static ConnectivityStatusResponse MapProcessingFollowupToConnectivityStatusResponse(this ProcessingFollowup processingFollowup)
        {
            if (processingFollowup == null)
            {
                return null;
            }
            // The status is cast to the DTO's nullable enum, so when the model yields no status
            // the response reports ProcessingStatus.Unknown rather than null.
            return new ConnectivityStatusResponse()
            {
                Id = processingFollowup.Id,
                ProcessingStatus = (ProcessingStatus?)processingFollowup?.ProcessingStatus ?? ProcessingStatus.Unknown,
                Name = processingFollowup.ConnectivityName
            };
        }
    }
}
