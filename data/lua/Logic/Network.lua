-- The script side of the network: modules add their handlers to this table.
Network = {}
