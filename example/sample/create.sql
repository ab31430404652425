CREATE TABLE Customers (Id INT, Name VARCHAR(50));
GO
INSERT INTO Customers VALUES (1, 'Ada');
INSERT INTO Customers VALUES (2, 'Grace');
GO
