/*
 * Imports people from an Invixium device into Integriti. The device's records are first converted
 * into a set keyed by Guid. That set is reduced to one record per person and grouped by a hash of
 * each record, and the groups run in parallel: UserFieldTypeMatch rows pick each group's records,
 * and the newest one updates the person through an API session. When a group's update throws, its
 * records are queued in a shared concurrent map; after the parallel pass, each queued record's
 * text is saved as Notes on the IntegratedDevice whose ID matches its Guid. The operation name and
 * refresh status are set under heartbeatLock at the start and reset in finally, so the pair always
 * ends as None and Completed, whether or not the refresh threw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Integration.Util;
using IR.Logging;
using JalviTix.Business.SDK;
using InvixiumBiometricPlugin.Models;
namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Blocks the caller until every parallel group has finished. Errors from each stage are
        /// logged rather than rethrown, and both the normal path and the outer catch report
        /// "Refresh Done" to the host with the Offline state.
        /// </summary>
        internal void RefreshChildDevices(DeviceInfo device)
        {
            try
            {
                // Both fields are written together under heartbeatLock, so another thread taking
                // the same lock never sees a new operation name paired with a stale status.
                lock (heartbeatLock)
                {
                    SDKOperationName = SDKOperationNames.RefreshChildDevices;
                    RefreshChildDevicesStatus = RefreshChildDevicesOperationState.Running;
                }
                // The device refreshed is the plug-in's own: the host's record of it is ManagedDevice.
                using (IApiSession session = ApiSessionFactory.Create(IntegritiAPI))
                {
                    ManagedDevice = session.GetObject<IntegratedDevice>(device.ID);
                }
                logger.SDKCallback(device.ID, DeviceState.Processing, "Importing Devices from Invixium");
                logger.Log(LogLevel.DEBUG, "Running RefreshChildDevices...");

                // The result is keyed by Guid. Later lookups by Guid, and the final count in the
                // log, use this unfiltered set.
                var invixiumSystemsFromSdiks = Invixium2SdikConverter.Invixium2Sdik(device);
                // Records whose hash is null or empty are dropped here, so they never reach the
                // grouping below, which keys groups by that same hash.
                var namedInvixiumSystems = invixiumSystemsFromSdiks.Where(x => !string.IsNullOrEmpty(UtilityExtensions.Hash(x.Value)));
                var uniqueInvixiumSystems = new Dictionary<Guid, InvixiumSystemData>();
                //keep only the latest entry for each person
                foreach (var entry in namedInvixiumSystems)
                {
                    // Records with no Person.UniqueId are skipped, so they are absent from
                    // uniqueInvixiumSystems and from every later group.
                    if (!string.IsNullOrEmpty(entry.Value.Person.UniqueId))
                    {
                        // At most one entry per UniqueId is ever stored, so this search finds
                        // either nothing or the single current holder.
                        var existing = uniqueInvixiumSystems.Where(x => x.Value.Person.UniqueId == entry.Value.Person.UniqueId);
                        if (!existing.Any())
                        {
                            uniqueInvixiumSystems[entry.Key] = entry.Value;
                        }
                        else if (existing.FirstOrDefault().Value != null)
                        {
                            var current = existing.FirstOrDefault();
                            logger.Log(LogLevel.TRACE, $"Duplicate person {current.Value.Person.Name} {current.Value.Person.UserId} {current.Value.Person.ModifiedDate} vs {entry.Value.Person.ModifiedDate}");
                            var entryDate = ParseLastStatusTime(entry.Value.Person.ModifiedDate);
                            // The stored entry is replaced only when the new one is strictly
                            // newer. Example: A, with the earlier date, is stored first; B, with
                            // the same UniqueId and a later date, removes A and is stored under
                            // B's own key; if the dates are equal, A stays.
                            if (entryDate.Subtract(ParseLastStatusTime(current.Value.Person.ModifiedDate)).TotalSeconds > 0)
                            {
                                uniqueInvixiumSystems.Remove(current.Key);
                                uniqueInvixiumSystems[entry.Key] = entry.Value;
                            }
                        }
                    }
                }

                //now group by person id and we should have a list of persons....
                var groupedByUser = uniqueInvixiumSystems.GroupBy(n => UtilityExtensions.Hash(n.Value)).OrderBy(n => n.Key);
                logger.Log(LogLevel.DEBUG, $"Found {uniqueInvixiumSystems.Count} Systems out of {invixiumSystemsFromSdiks.Count}");

                // parallelJobs is handed to the per-group overload below. catchMeUp collects, from
                // any thread, the records of groups whose person update threw, keyed "{guid}_{pair
                // value}" with the record's ToString() text as the value.
                ConcurrentDictionary<string, ParallelLoopResult> parallelJobs = new ConcurrentDictionary<string, ParallelLoopResult>();
                ConcurrentDictionary<string, string> catchMeUp = new ConcurrentDictionary<string, string>();
                logger.Log(LogLevel.DEBUG, "Creating parallel devices...");
                // The loop body runs concurrently, so each iteration opens its own session and
                // writes shared results only into the ConcurrentDictionary catchMeUp. Each group's
                // readers are refreshed first, and their loop results land in parallelJobs.
                var result = Parallel.ForEach(groupedByUser, item =>
                {
                    // This call is outside the iteration's try block, so an exception here escapes
                    // the iteration; Parallel.ForEach then raises it as an AggregateException,
                    // which the outer catch handles.
                    RefreshChildDevices(item, new ConcurrentDictionary<string, string>(), parallelJobs);
                    // The group key is the record hash, and it is matched against UserInID below.
                    var userInID = item.Key;
                    var groupedByUserGuids = item.Select(x => x.Key).ToList();
                    using (IApiSession session = ApiSessionFactory.Create(IntegritiAPI))
                    {
                        try
                        {
                            // A Guid counts only if a UserFieldTypeMatch row ties it to this same
                            // hash. Distinct removes repeats when several rows match one Guid, and
                            // every result is one of this group's own keys.
                            var idsToUpdate = session.Query<UserFieldTypeMatch>().Where(x => groupedByUserGuids.Contains(x.UserInTestId) && x.UserInID == userInID).ToList().Select(x => x.UserInTestId).Distinct().ToList();
                            logger.Log(LogLevel.DEBUG, $"Number of persons fields to be updated for {userInID} = {idsToUpdate.Count}");
                            //now get them into a dict so we have the date...
                            Dictionary<string, InvixiumSystemData> recordsWithEntryAsPersonsToUpdate = invixiumSystemsFromSdiks.Where(x => idsToUpdate.Contains(x.Key) && x.Key != Guid.Empty).ToDictionary(x => $"{x.Key}_{InvixiumSystem2IntegritiUserIDPairTable[x.Key]}", y => y.Value);
                            // Keys are built from InvixiumSystem2IntegritiUserIDPairTable, so a
                            // Guid missing from that table throws while the dictionary is being
                            // built; the iteration's outer catch then logs it.
                            if (recordsWithEntryAsPersonsToUpdate.Any())
                            {
                                try
                                {
                                    logger.SDKCallback(device.ID, DeviceState.Processing, $"Saving {recordsWithEntryAsPersonsToUpdate.Count}");
                                    //get the latest entry...
                                    var latestEntryToUse = recordsWithEntryAsPersonsToUpdate.OrderByDescending(x => x.Value.DateTime).FirstOrDefault();
                                    // Ordering is by the record's DateTime, whereas deduplication
                                    // used Person.ModifiedDate. Only this newest record updates
                                    // the person; the group's other records are counted in the
                                    // messages but not applied.
                                    if (latestEntryToUse.Value != null)
                                    {
                                        logger.Log(LogLevel.DEBUG, $"Making updates for user {latestEntryToUse.Value.Person.UserId}");
                                        using (PersonIntegrator personIntegrator = new PersonIntegrator())
                                        {
                                            // The person is built from the chosen record and
                                            // updated under that record's Person.UserId, and the
                                            // integrator is disposed once the update returns.
                                            var newPerson = personIntegrator.CreatePerson(latestEntryToUse.Value);
                                            UpdatePersonResult updateResult = session.UpdatePerson(latestEntryToUse.Value.Person.UserId, newPerson);
                                        }
                                        logger.SDKCallback(device.ID, DeviceState.Processing, $"saving {recordsWithEntryAsPersonsToUpdate.Count} person(s) for latest entry {latestEntryToUse.Value.Person.UserId}");
                                        logger.Log(LogLevel.DEBUG, $"Updated {recordsWithEntryAsPersonsToUpdate.Count} person(s) for latest entry {latestEntryToUse.Value.Person.UserId}");
                                    }
                                    else
                                    {
                                        logger.SDKCallback(device.ID, DeviceState.Error, $"People Group Update --> unable to grab latest entry Id = {latestEntryToUse.Key}");
                                        logger.Log(LogLevel.ERROR, $"Uncaught Exception in while processing person edit with customIntegrationQuery = CustomIntegrationQuery entry = {latestEntryToUse.Key}");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    //let's just try to do the catch me up....

                                    logger.Log(LogLevel.DEBUG, $"filling out catchMeUp");
                                    // On failure every record of the group is queued, not just the
                                    // newest. Keys stay unique because each one comes from a
                                    // distinct Guid, and other groups write different keys into
                                    // the same concurrent map.
                                    recordsWithEntryAsPersonsToUpdate.ToList().ForEach(x => catchMeUp[x.Key] = x.Value.ToString());
                                    logger.Log(LogLevel.DEBUG, $"catch me up = {catchMeUp.Count}");
                                }
                            }
                            else
                            {
                                // A group with no matching rows is reported to the host with the
                                // Error state, but the refresh carries on with the other groups.
                                logger.SDKCallback(device.ID, DeviceState.Error, $"No person updates were found for Id = {userInID}");
                                logger.Log(LogLevel.INFORMATION, $"No person updates were found for Id = {userInID}");
                            }
                        }
                        catch (Exception e)
                        {
                            // This catches failures in the query, key building and reporting for
                            // this group only, so one group's failure does not stop the others.
                            logger.Log(LogLevel.ERROR, $"Error Inner exceptionction while processing {userInID} exception = {e}");
                        }
                    }
                });
                //now are there any persons yet to process...
                if (catchMeUp?.Count > 0)
                {
                    try
                    {
                        logger.Log(LogLevel.TRACE, $"doing catchup for {catchMeUp.Count} entries");
                        //parse into proper ID....
                        List<(Guid guid, string key)> guids = new List<(Guid guid, string key)> { };
                        // Worked key: a Guid in its default 36-character form, then "_" and the
                        // pair value. IndexOf finds the underscore at 36, and Substring(0, 36)
                        // gives back the Guid. Keys without an underscore at a positive index are
                        // skipped with a warning.
                        foreach (var entry in catchMeUp.Keys)
                        {
                            try
                            {
                                var index = entry.IndexOf('_');
                                if (index > 0)
                                {
                                    if (Guid.TryParse(entry.Substring(0, index), out var guid))
                                    {
                                        guids.Add((guid, entry));
                                    }
                                    else
                                    {
                                        logger.Log(LogLevel.WARNING, $"Unable to handle updated person, PersonId = {entry} --> GUID is not valid");
                                    }
                                }
                                else
                                {
                                    logger.Log(LogLevel.WARNING, $"Unable to handle updated person, no underscore in PersonId = {entry}");
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Log(LogLevel.WARNING, $"Error in catchup error parsing guid {entry} exception = {ex.Message}");
                            }
                        }
                        if(guids.Count > 0)
                        {
                            logger.Log(LogLevel.TRACE, $"Catchup for {guids.Count} persons");
                            using (IApiSession session = ApiSessionFactory.Create(IntegritiAPI))
                            {
                                var deviceIds = guids.Select(x => x.guid).ToList();
                                // Only IntegratedDevice rows whose ID equals a queued Guid are
                                // loaded. The null checks fall back to an empty list, so the loop
                                // below does nothing when nothing comes back.
                                var persons = session.Query<IntegratedDevice>()?.Where(x => deviceIds.Contains(x.ID))?.ToList() ?? new List<IntegratedDevice>();
                                logger.Log(LogLevel.TRACE, $"catchup for {persons.Count} persons");
                                foreach (var person in persons)
                                {
                                    // When nothing matches, FirstOrDefault yields the default
                                    // tuple, whose guid is Guid.Empty; that value is the no-match
                                    // signal.
                                    var matchIt = guids.FirstOrDefault(x => x.guid == person.ID);
                                    if (matchIt.guid == Guid.Empty)
                                    {
                                        logger.Log(LogLevel.WARNING, $"No catch me up entry matched {person.Name}");
                                    }
                                    else
                                    {
                                        // Both branches below end with continue, so the warning
                                        // after this block is logged only when the key is missing
                                        // from catchMeUp.
                                        if (catchMeUp.TryGetValue(matchIt.key, out var value))
                                        {
                                            try
                                            {
                                                logger.Log(LogLevel.TRACE, $"Processing catchup for  {person.Name} {person.HardwareRef} {matchIt.key}");
                                                logger.Log(LogLevel.TRACE, $"Got one for {person.Name} {person.HardwareRef} {matchIt.key} = {value}");
                                                // The queued text is the record's ToString() output.
                                                // It is stored as the device's Notes and saved one
                                                // device at a time; a failed save is logged and the
                                                // loop moves on to the next device.
                                                person.Notes = value;
                                                session.Save(person);
                                                logger.Log(LogLevel.TRACE, $"Saved catch me up for {person.Name} {person.HardwareRef} {matchIt.key}");
                                                continue;
                                            }
                                            catch (Exception ex)
                                            {
                                                logger.Log(LogLevel.WARNING, $"Error facilitating catch me up for {person.Name} {matchIt.key} exception = {ex}");
                                                continue;
                                            }
                                        }
                                        logger.Log(LogLevel.WARNING, $"Error retrieving catch me up for key {matchIt.key}");
                                    }
                                }
                            }
                        }
                        else
                        {
                            logger.Log(LogLevel.WARNING, $"unable to process any catch me ups, entries = {catchMeUp.Count}");
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Log(LogLevel.WARNING, $"unable to process catch me ups exception {ex}");
                    }
                }
                // Parallel.ForEach has already returned here, so IsCompleted is true unless the
                // loop was ended early.
                logger.Log(LogLevel.DEBUG, $"Done? = {result.IsCompleted}");
                logger.Log(LogLevel.DEBUG, $"Job State = {string.Join(",\r\n", parallelJobs.Select(n => $"{n.Key} {{ Result = {n.Value.IsCompleted} }}"))}");
                // Offline marks the end of the refresh for the host on success; the outer catch
                // sends the same state and text.
                logger.SDKCallback(device.ID, DeviceState.Offline, "Refresh Done");
            }
            catch (Exception e)
            {
                // The null-conditional calls keep a missing logger from raising a second exception
                // inside this handler.
                logger?.Log(LogLevel.WARNING, $"Error in RefreshChildDevices Outter exception .... {e}");
                logger?.SDKCallback(device.ID, DeviceState.Offline, "Refresh Done");
            }
            finally
            {
                // This runs on success and failure alike, clearing the operation name and marking
                // the refresh Completed; the status is then read for logging after the lock is
                // released.
                lock (heartbeatLock)
                {
                    SDKOperationName = SDKOperationNames.None;
                    RefreshChildDevicesStatus = RefreshChildDevicesOperationState.Completed;
                }
                logger?.Log(LogLevel.DEBUG, $"RefreshChildDevices State = {RefreshChildDevicesStatus}");
            }
        }
    }
}
