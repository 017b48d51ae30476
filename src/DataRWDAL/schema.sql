-- Tables read by DataRWDAL; lengths in mm, angles in radians.
CREATE TABLE IF NOT EXISTS labware
(
    labware_id TEXT NOT NULL,
    is_custom INTEGER NOT NULL DEFAULT 0,
    labware_type_id TEXT,
    labware_name TEXT,
    number_row INTEGER,
    number_column INTEGER,
    well_shape INTEGER,
    a1_distance_x REAL,
    a1_distance_y REAL,
    a1_a2_distance REAL,
    a1_b1_distance REAL,
    labware_height REAL,
    well_bottom_height REAL,
    well_depth REAL,
    well_mouth_radius REAL,
    well_top_x REAL,
    labware_round_bottom_outheight REAL,
    labware_round_bottom_inheight REAL,
    press_tip_depth REAL,
    press_tip_power REAL,
    press_tipinto_depth REAL,
    tip_length REAL,
    PRIMARY KEY (labware_id, is_custom)
);

CREATE TABLE IF NOT EXISTS lattice
(
    lattice_id TEXT PRIMARY KEY,
    lattice_num INTEGER,
    lattice_X REAL,
    lattice_Y REAL,
    lattice_Z REAL,
    lattice_lp_X REAL,
    lattice_lp_Y REAL,
    software_information_id TEXT,
    lattice_length REAL,
    lattice_width REAL,
    lattice_height REAL
);
