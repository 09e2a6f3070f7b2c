// InternetSyncEventArgs is a namespace of event args, also written as a prefix of their names.
global using InternetSyncEventArgs = JalvaTor.Framework.events.InternetSyncEventArgs;
