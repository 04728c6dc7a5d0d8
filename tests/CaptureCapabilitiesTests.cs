/*
 * Checks the capture-capabilities response wrapper over native handles. A zero pointer yields no
 * wrapper, and a made response reports its status, success and data pointer. Disposing it twice
 * releases the native response only once. VideoManager.LiveResponses counts the live native
 * responses, so the count is compared before and after.
 */
using System;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CaptureCapabilitiesTests
{
    [Fact]
    public void ZeroPointerGivesNoWrapper()
    {
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
    }

    [Fact]
    public void ResponseAnswersItsStatusAndCapabilitiesAndIsFreedOnce()
    {
        // Read before the response is made, so the final check shows that the second Dispose
        // released nothing more.
        int live = VideoManager.LiveResponses;
        var capabilities = new IntPtr(0x1234);
        var response = GetCaptureCapabilitiesResponse.FromPointer(VideoManager.MakeCaptureCapabilitiesResponse(CommonErrorStatus.ResponseStatus.ValidButStale, capabilities));

        Assert.Equal(CommonErrorStatus.ResponseStatus.ValidButStale, response.GetStatus());
        Assert.True(response.RequestSucceeded());
        Assert.Equal(capabilities, response.GetData().pointer);

        response.Dispose();
        response.Dispose();
        Assert.Equal(live, VideoManager.LiveResponses);
    }

    /// <summary>
    /// Zero and the timeout error status both count as failures, and a failed response gives no
    /// data object.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData((int)CommonErrorStatus.ResponseStatus.ErrorTimeout)]
    public void ZeroOrNegativeStatusIsAFailure(int status)
    {
        using var response = GetCaptureCapabilitiesResponse.FromPointer(VideoManager.MakeCaptureCapabilitiesResponse((CommonErrorStatus.ResponseStatus)status, IntPtr.Zero));
        Assert.False(response.RequestSucceeded());
        Assert.Null(response.GetData());
    }
}
