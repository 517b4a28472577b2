/*
 * Tests the mobile API models: the server's untyped envelope turned into typed responses, the
 * sign-in status helpers, and the schedule mapping to and from its screen model. The Receive
 * helper parses each JSON envelope as an object payload and then converts it, so every envelope
 * test covers parsing and conversion together. The mapping tests build a schedule, map it to the
 * screen model and back, and compare the result with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Mappers;
using Xunit;

namespace Lorvavan.Tests
{
    public class ModelsTests
    {
        // The API services deserialize the envelope untyped, then convert it to the typed response.
        static CommonResponse<T> Receive<T>(string json) =>
            new CommonResponseDeserializer<object>().Deserialize(json).ConvertFromObject<T>();

        [Fact]
        public void SuccessEnvelopeBecomesTypedPayload()
        {
            var response = Receive<AuthenticationResponse>(
                "{\"Status\":0,\"Messages\":[],\"Payload\":{\"AuthenticationStatus\":0,\"AuthenticatedUser\":{\"LoginName\":\"ann@example.com\",\"UserGuid\":\"6f1c2a51-0a4e-4d0c-9a55-2f6f0d8c0b11\"}}}");

            Assert.True(response.IsSuccess());
            Assert.Equal(AuthenticationStatus.Success, response.Payload.AuthenticationStatus);
            Assert.Equal("ann@example.com", response.Payload.AuthenticatedUser.LoginName);
            Assert.Equal(Guid.Parse("6f1c2a51-0a4e-4d0c-9a55-2f6f0d8c0b11"), response.Payload.AuthenticatedUser.UserGuid);
        }

        [Fact]
        public void FailureEnvelopeKeepsStatusAndMessages()
        {
            // A failed envelope with a null payload still converts: the bool payload comes out
            // false, and the two messages come back joined by a newline.
            var response = Receive<bool>("{\"Status\":1,\"Messages\":[\"Wrong password\",\"Try again\"],\"Payload\":null}");

            Assert.False(response.IsSuccess());
            Assert.Equal(ResponseStatus.Failed, response.Status);
            Assert.Equal("Wrong password\nTry again", response.GetErrorMessages());
            Assert.False(response.Payload);
        }

        [Fact]
        public void IntegerPayloadBecomesEnumMember()
        {
            // The payload is a bare integer, so the conversion must turn 1 into the enum member
            // the assertion names.
            var response = Receive<ForgotPasswordRequestResponse>("{\"Status\":0,\"Messages\":[],\"Payload\":1}");

            Assert.Equal(ForgotPasswordRequestResponse.EmailSent, response.Payload);
        }

        [Fact]
        public void MissingEnvelopeBecomesFailure()
        {
            // A null envelope is still converted instead of throwing: it becomes a failed response
            // with a fixed message.
            var response = ((CommonResponse<object>)null).ConvertFromObject<bool>();

            Assert.False(response.IsSuccess());
            Assert.Equal("Unexpected response from server", response.GetErrorMessages());
        }

        [Fact]
        public void SignInSucceedsOnlyForSuccessAndExpiryWarning()
        {
            // Of the statuses checked, only Success and ExpiredPwdWarning count as a successful
            // sign-in; a warning about expiry still lets the user in.
            Assert.True(AuthenticationStatus.Success.IsSuccessful());
            Assert.True(AuthenticationStatus.ExpiredPwdWarning.IsSuccessful());
            Assert.False(AuthenticationStatus.InvalidPassword.IsSuccessful());
            Assert.False(AuthenticationStatus.RequireResetPwd.IsSuccessful());
        }

        [Fact]
        public void ServerResetStatusesForcePasswordChange()
        {
            // The two expiry statuses fall on different sides: ExpiredPwd forces a reset,
            // ExpiredPwdWarning does not.
            Assert.True(AuthenticationStatus.RequireResetPwd.IsPasswordResetRequired());
            Assert.True(AuthenticationStatus.ExpiredPwd.IsPasswordResetRequired());
            Assert.False(AuthenticationStatus.Success.IsPasswordResetRequired());
            Assert.False(AuthenticationStatus.ExpiredPwdWarning.IsPasswordResetRequired());
        }

        [Fact]
        public void ScheduleMapsToScreenModelAndBack()
        {
            var mapper = new ObservableMyScheduleMapper();
            var start = new DateTime(2026, 5, 3, 9, 0, 0);
            var schedule = new MySchedule
            {
                GlobalIdentification = Guid.NewGuid(), StartTime = start, EndTime = start.AddHours(8),
                ConfirmationState = ScheduleConfirmationState.SignedIn, PunchInTime = start, IsMealEnabled = true,
                PunchInAllowTimeFront = start.AddMinutes(-15), PunchOutAllowTimeEnd = start.AddHours(9), Worksite = "North",
                Breaks = new List<Break> { new Break { StartTime = start.AddHours(2), EndTime = start.AddHours(2.25) } }
            };

            // Map is overloaded: the first call builds the screen model from the schedule, the
            // second turns that screen model back into a schedule.
            var screen = mapper.Map(schedule);
            var back = mapper.Map(screen);

            Assert.Equal(start.AddHours(2), screen.Breaks.Single().StartTime);
            Assert.Equal(ScheduleConfirmationState.SignedIn, screen.ConfirmationState);
            // Assert.Equal compares the two break lists item by item; the original list instance
            // is then put back, so the check of the whole schedule below tests every other
            // property without depending on how the schedule compares its list.
            Assert.Equal(schedule.Breaks, back.Breaks);
            back.Breaks = schedule.Breaks;
            Assert.Equal(schedule, back);
        }

        [Fact]
        public void ScheduleWithoutBreaksGetsOneBlankBreakRow()
        {
            // A null break list still gives the screen one blank break row, its start time null.
            var screen = new ObservableMyScheduleMapper().Map(new MySchedule { Breaks = null });

            Assert.Null(screen.Breaks.Single().StartTime);
        }
    }
}
