using System.Collections.Generic;
using Xunit;

public class EventManagerTests
{
    [Fact]
    public void HandlerRunsWithItsValueUntilRemoved()
    {
        var bus = new EventManager();
        var got = new List<float>();
        UnityEngine.Events.UnityAction<float> handler = v => got.Add(v);
        bus.AddEvent("Change_speed", handler);
        bus.InvokEvent("Change_speed", 2f);
        bus.RemoveEvent("Change_speed", handler);
        bus.InvokEvent("Change_speed", 3f);
        Assert.Equal(new[] { 2f }, got);
    }
}
