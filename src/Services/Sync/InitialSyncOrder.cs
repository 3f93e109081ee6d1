using Microsoft.EntityFrameworkCore.Metadata;

namespace BRARATIA.App.Services.Sync;

/// <summary>The first pull's order, split into device lists and the remaining lists.</summary>
public sealed record InitialSyncOrderResult(
    IReadOnlyList<PlannedEntity> DeviceLists,
    IReadOnlyList<PlannedEntity> RemainingLists,
    string? DependentList = null,
    string? RequiredList = null)
{
    public bool InWrongOrder => DependentList is not null;
}

/// <summary>
/// Orders the first pull by job order and sequence, refuses a plan that puts a list ahead of a
/// list it depends on, and splits off the lists that device binding sources need.
/// </summary>
public static class InitialSyncOrder
{
    public static InitialSyncOrderResult Split(
        IReadOnlyList<PlannedEntity> plan,
        IReadOnlyDictionary<string, IEntitySyncer> syncersBySet,
        IModel model)
    {
        // Sets with no registered syncer, or with no local type, give null and are left out of the
        // checks below.
        Type? TypeOf(PlannedEntity entity) =>
            syncersBySet.TryGetValue(entity.EntitySet, out var syncer) ? syncer.LocalEntityType : null;

        IEnumerable<Type> PrincipalsOf(Type type)
        {
            var entityType = model.FindEntityType(type);

            // Self-references are dropped, so a table pointing at itself never counts as out of
            // order.
            return entityType is null
                ? []
                : entityType.GetForeignKeys()
                    .Select(fk => fk.PrincipalEntityType.ClrType)
                    .Where(principal => principal != type)
                    .Distinct();
        }

        // The original index is the last tie-break, so lists with equal JobOrder and Sequence keep
        // their plan order.
        var ordered = plan
            .Select((entity, index) => (entity, index))
            .OrderBy(p => p.entity.JobOrder)
            .ThenBy(p => p.entity.Sequence)
            .ThenBy(p => p.index)
            .Select(p => p.entity)
            .ToList();

        // Refuse a plan that puts a list ahead of a list it depends on.
        for (var i = 0; i < ordered.Count; i++)
        {
            var type = TypeOf(ordered[i]);
            if (type is null) continue;

            foreach (var principal in PrincipalsOf(type))
            {
                // Only the first offending pair is reported, and the result then has empty lists,
                // so nothing is downloaded.
                var later = ordered.Skip(i + 1).FirstOrDefault(p => TypeOf(p) == principal);
                if (later is not null)
                {
                    return new([], [], ordered[i].EntitySet, later.EntitySet);
                }
            }
        }

        // Lists that device binding sources depend on, transitively, are fetched first.
        var deviceTypes = new HashSet<Type>();
        // Depth-first walk over foreign keys. The Add check stops repeat visits and ends cycles.
        var queue = new Stack<Type>(
            ordered.Where(p => syncersBySet.TryGetValue(p.EntitySet, out var s) && s is IDeviceBindingSource)
                .Select(TypeOf)
                .OfType<Type>());

        while (queue.Count > 0)
        {
            var type = queue.Pop();

            if (!deviceTypes.Add(type)) continue;

            foreach (var principal in PrincipalsOf(type)) queue.Push(principal);
        }

        // Both lists keep the checked order, so each list still follows the lists it depends on.
        var deviceLists = ordered.Where(p => TypeOf(p) is Type t && deviceTypes.Contains(t)).ToList();
        var remainingLists = ordered.Where(p => !deviceLists.Contains(p)).ToList();

        return new(deviceLists, remainingLists);
    }
}
