/*
 * Wraps an optional payload in a sample CommonResponse whose status is taken from ResponseStatus
 * by the seed as an index, with one message and, on every third seed, an attached exception. The
 * one-argument overload and GetCommonResponses leave the payload at default(T), which is null for
 * reference types.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class CommonResponseFactory<T>
    {
        public static CommonResponse<T> GetCommonResponse(int seed)
        {
            return GetCommonResponse(seed, default(T));
        }

        public static CommonResponse<T> GetCommonResponse(int seed, T payload)
        {
            var responseStatus = EnumExtensions.GetEnumInstanceByIndex<ResponseStatus>(seed);
            var commonResponse = new CommonResponse<T>
                                 {
                                     Exception = seed % 3 == 0 ? new Exception($"Sample exception for response #{seed}") : null,
                                     Messages = new List<string> { $"This is response #{seed}"},
                                     Payload = payload,
                                     Status = responseStatus
                                 };


            return commonResponse;
        }

        public static IEnumerable<CommonResponse<T>> GetCommonResponses(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetCommonResponse(i + 1);
        }
    }
}
