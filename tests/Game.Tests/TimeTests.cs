using System;
using UnityEngine;
using Xunit;

public class TimeTests
{
    // 2024-01-01 00:00:00 in Beijing (UTC+8) is 2023-12-31 16:00:00 UTC.
    private const int BeijingNewYear = 1704038400;

    [Fact]
    public void Time32ConvCountsDaysAndHoursInBeijingTime()
    {
        // The day's last second, 86399 s in, is still the same Beijing day.
        Assert.True(Time32Conv.IsSameDay(BeijingNewYear, BeijingNewYear + 86399));
        Assert.False(Time32Conv.IsSameDay(BeijingNewYear - 1, BeijingNewYear));
        Assert.Equal(0, Time32Conv.GetHourInDay(BeijingNewYear));
        Assert.Equal(23, Time32Conv.GetHourInDay(BeijingNewYear - 1));
    }

    [Fact]
    public void ServerTimeConvertsBetweenStampsAndDates()
    {
        ServerTime st = new ServerTime();
        st.SyncTime(BeijingNewYear, 8);
        Assert.Equal(new DateTime(2024, 1, 1, 0, 0, 0), st.GetDateTimeByTime32(BeijingNewYear));
        Assert.Equal(BeijingNewYear, st.FromDateTime(new DateTime(2024, 1, 1, 0, 0, 0)));
        // GetNowTick counts milliseconds from 1970, so 1.5 s gives 1500.
        Assert.Equal(1500L, st.GetNowTick(new DateTime(1970, 1, 1, 0, 0, 1, 500).Ticks));

        // ServerTime's own same-day test counts UTC days.
        Assert.True(ServerTime.IsSameDay(BeijingNewYear, BeijingNewYear + 8 * 3600 - 1));
        // Eight hours after Beijing midnight is UTC midnight, where ServerTime's day changes.
        Assert.False(ServerTime.IsSameDay(BeijingNewYear, BeijingNewYear + 8 * 3600));
    }

    [Fact]
    public void ServerTimeRunsOnFromTheLastSync()
    {
        ServerTime st = new ServerTime();
        st.SyncTime(BeijingNewYear, 8);
        // 2.6 s reads as 3 s later: the fraction is not cut off to 2.
        st.fAppTimeAtSync = Time.realtimeSinceStartup - 2.6f; // 2.6 s of app time since the sync
        Assert.Equal(BeijingNewYear + 3, st.CurServerTime);
    }
}
